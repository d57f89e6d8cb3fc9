public class ChanceEx
{
    public static bool HitTarget(int chance) { return default; }
}
