public class MathExf
{
    public static float EaseInExpo(float start, float end, float value) { return default; }
}
