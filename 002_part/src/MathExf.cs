using System;

public class MathExf
{
    // Exponential ease-in from start to end as value goes 0..1.
    public static float EaseInExpo(float start, float end, float value)
    {
        // Example: start 0, end 1024 gives 1 at value 0, 32 at 0.5 and 1024 at 1.
        return (end - start) * (float)Math.Pow(2, 10 * (value - 1)) + start;
    }
}
