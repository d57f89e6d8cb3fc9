using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads art from Resources by path, once per path. Art that is absent gives a blank texture, never null.
/// </summary>
public class ObjectLoader
{
    private static Dictionary<string, Texture2D> mTextures = new Dictionary<string, Texture2D>();

    public static Texture2D LoadTexture2D(string path)
    {
        Texture2D texture;
        // The texture check reloads a cached texture that has been destroyed since.
        if (mTextures.TryGetValue(path, out texture) && texture) return texture;

        texture = Resources.Load(path) as Texture2D;
        // The blank texture is cached too, so a missing path is not looked up again.
        if (!texture) texture = new Texture2D();
        texture.name = path;
        mTextures[path] = texture;
        return texture;
    }

    public static void Initialize()
    {
        // Forgets the cached textures without destroying them.
        mTextures.Clear();
    }

    // The static assets a scene preloads are models and art of the engine's scene, absent in this port.
    public static void PreLoadStatic()
    {
    }
}
