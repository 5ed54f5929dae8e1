/*
 * Shows the current coin count from Configuration.coins() in a TextMesh and keeps a coin object
 * placed just left of that text. Start sets both once, and Update repeats the same work only on
 * frames where the count differs from the cached value.
 */
using UnityEngine;
using System;
using Boo.Lang;
using U = UnityEngine;
using UnityScript.Lang;
using System.Linq.Expressions;

[Serializable]
public class CoinsUpdate : MonoBehaviour
{
    public TextMesh textMesh;
    public GameObject coin;
    /// <summary>
    /// Last count written to the text; comparing against it keeps Update from rewriting and
    /// repositioning every frame.
    /// </summary>
    private int oldCoins;

    public void Start()
    {
        textMesh.text = Configuration.coins().ToString();
        oldCoins = Configuration.coins();

        // Puts the coin's centre half its width left of the text's left edge, so the coin ends
        // where the text begins; for example, with text min.x 2.0 and coin extents.x 0.5, the coin
        // centre is 1.5.
        float coinX = textMesh.gameObject.renderer.bounds.min.x - coin.renderer.bounds.extents.x;
        Vector3 pos = coin.transform.position;
        pos.x = coinX;
        coin.transform.position = pos;
    }

    public void Update()
    {
        if (oldCoins != Configuration.coins())
        {
            textMesh.text = Configuration.coins().ToString();
            oldCoins = Configuration.coins();

            float coinX = textMesh.gameObject.renderer.bounds.min.x - coin.renderer.bounds.extents.x;
            Vector3 pos = coin.transform.position;
            pos.x = coinX;
            coin.transform.position = pos;
        }
    }
}
