/// <summary>
/// Car effect kinds: speed-up, scene speed-up and small jet.
/// </summary>
public enum ECAR_EFFECT_TYPE
{
    SpeedUp,
    SceneSpeedUp,
    SmallJet,
}
