using UnityEngine;

public class LevelData
{
    public Texture2D GetDefaultMapTexture() { return default; }
    public int GetLevelID() { return default; }
}
