/*
 * Shows the coin count from Configuration.coins in the special font, and rewrites the text in any
 * frame where the count differs from oldCoins.
 */
using Boo.Lang;
using System;
using UnityEngine;

using UnityEngine.UI;

[Serializable]
public class CoinsUpdateNew : MonoBehaviour
{
	
	public UnityEngine.UI.Text text;
	public GameObject coin;
	
	private int oldCoins;
	
	public virtual void Start ()
	{
		text.font = FontLocalizer.getFont(FontType.Special);
		text.text = Configuration.coins().ToString();
	}
	
	public virtual void Update ()
	{
		if ( oldCoins != Configuration.coins() )
		{
			text.text = Configuration.coins().ToString();
		}
	}
}
