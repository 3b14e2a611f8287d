/*
 * Caches sprites loaded from Resources under TexturePages/ plus the page name, keyed first by page
 * and then by sprite name. GetSprite loads and indexes a whole page the first time it is asked
 * for, and serves later requests from the cache. With dontLoad it scans a fresh load of an
 * uncached page and caches nothing. Flush unloads every cached sprite and empties the cache, so
 * the next request loads pages again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteLoader
{
    private static Dictionary<string, SpriteLoadInfo> spriteInfo = new Dictionary<string, SpriteLoadInfo>();
	
    //This method is slightly different from GetSprite() in that it checks all known texture pages and doesn't try to add unknown pages
    //Also it will just return false rather than trying to use a Debug.LogError and return a null sprite
    public static bool SpriteExists(string pageName, string spriteName)
    {
        if (spriteInfo.ContainsKey(pageName))
        {
            return spriteInfo[pageName].index.ContainsKey(spriteName);
        }

        return false;
    }
	
    public static Sprite GetSprite(string pageName, string spriteName, bool dontLoad = false)
    {
        if (pageName == null || spriteName == null)
        {
            return null;
        }

        if (spriteInfo.ContainsKey(pageName))
        {
            return spriteInfo[pageName].GetSprite(spriteName);
        }
        else if(dontLoad)
        {
			// This path matches the full sprite name, while the cached index is keyed by the text
			// before the first dot.
			Sprite[] sprites = Resources.LoadAll<Sprite>("TexturePages/"  + pageName);
		
			for (int i = 0; i < sprites.Length; ++i)
			{
				if (sprites[i].name == spriteName)
				{
					return sprites[i];
				}
			}
			return null;
        }

        AddNewPage(pageName);
        return spriteInfo[pageName].GetSprite(spriteName);
    }
	
    public static string GetSpritePageName(string spriteName)
    {
        return string.Empty;
    }

    public static void Flush()
    {
        foreach (KeyValuePair<string, SpriteLoadInfo> keyValue in spriteInfo)
        {
            foreach (UnityEngine.Object o in keyValue.Value.sprites)
            {
                Resources.UnloadAsset(o);
            }
            keyValue.Value.index.Clear();
        }

        spriteInfo.Clear();
    }

    private static void AddNewPage(string pageName)
    {
        SpriteLoadInfo info = new SpriteLoadInfo();
        info.sprites = Resources.LoadAll<Sprite>("TexturePages/" + pageName);

        for (int i = 0; i < info.sprites.Length; i++)
        {
            // The sprite named exactly like the page is left out of the index.
            if (info.sprites[i].name == pageName)
            {
                continue;
            }
            // Keys are the name up to the first dot, so a sprite named "coin.png" is indexed as
            // "coin" at its array position. A name without a dot makes Substring throw, and a
            // repeated key makes Add throw.
            info.index.Add(info.sprites[i].name.Substring(0,info.sprites[i].name.IndexOf(".")), i);
        }

        spriteInfo.Add(pageName, info);
    }

    private class SpriteLoadInfo
    {
        public Sprite[] sprites;
        public Dictionary<string, int> index = new Dictionary<string, int>();

        /// <summary>
        /// Returns null for names that are not indexed, rather than throwing.
        /// </summary>
        public Sprite GetSprite(string name)
        {
            if (!index.ContainsKey(name))
            {
                return null;
            }

            return sprites[index[name]];
        }
    }
}
