/*
 * Builds a name-keyed texture table from an inspector-filled array and publishes it through a
 * static instance, which GameIcon reads to pick icon textures.
 */
using System;
using System.Collections;
using Boo;
using Boo.Lang;
using P31RestKit.MiniJSON;
using UnityEngine;

[System.Serializable]
public class GameIcons : MonoBehaviour
{
    public Texture[] ICONS_LIST;
    public Hashtable ICONS;
    public static GameIcons instance;

    public GameIcons()
    {
        ICONS = new Hash();
    }

    public virtual void Awake()
    {
        // A second copy neither replaces instance nor fills its own table; a repeated texture name
        // keeps the later texture.
        if (instance) print("Only one instance of the GameIcons script in a scene is allowed");
        else
        {
            instance = this;
            Texture icon = null;
            for (int i = 0; i < ICONS_LIST.Length; i++)
            {
                icon = ICONS_LIST[i];
                ICONS[icon.name] = icon;
            }
        }
    }
}
