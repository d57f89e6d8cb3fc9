public class ChanceEx
{
    private const int FULL_CHANCE = 1000000;

    // True with the given chance in parts per million (FULL_CHANCE or more: always).
    public static bool HitTarget(int chance)
    {
        return (int)(UnityEngine.Random.value * FULL_CHANCE) < chance;
    }
}
