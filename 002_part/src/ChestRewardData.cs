// 宝箱奖励：宝箱配置的一项（转盘角度范围、类型、数值或ID、几率、图片、兑换表外部ID）
public class ChestRewardData
{
    public int mRewardId;
    public float mMinAngle;
    public float mMaxAngle;
    public ERewardType mRewardType;
    public int mRewardValue;
    /// <summary>
    /// Stored as a float, unlike the integer parts-per-million chances ChanceEx.HitTarget takes.
    /// </summary>
    public float mRewardRatio;
    public string mRewardTex;
    public int mRewardExgId;
}
