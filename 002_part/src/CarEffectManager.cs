using System.Collections.Generic;

/// <summary>
/// Ticks the effects of every car in the scene; a scene change or leaving a race clears them.
/// </summary>
public class CarEffectManager
{
    private static CarEffectManager mInstance = null;

    private List<CarEffectUnit> mCarEffects = new List<CarEffectUnit>();

    public static CarEffectManager Instance()
    {
        if (mInstance == null) mInstance = new CarEffectManager();
        return mInstance;
    }

    /// <summary>
    /// A car's effects, ticked from now until Clear.
    /// </summary>
    public void AddCarEffect(CarEffectUnit carEffect)
    {
        // There is no duplicate check: the same car added twice is ticked twice.
        mCarEffects.Add(carEffect);
    }

    public void Clear()
    {
        // Every unit of every car is terminated before the list is emptied.
        foreach (CarEffectUnit carEffect in mCarEffects)
        {
            foreach (EffectUnit unit in carEffect.mUnits)
                unit.Terminate();
        }
        mCarEffects.Clear();
    }

    public void Update(float deltaTime)
    {
        foreach (CarEffectUnit carEffect in mCarEffects)
        {
            foreach (EffectUnit unit in carEffect.mUnits)
            {
                // A unit may have no effect array, and the array may hold null slots; both are
                // skipped.
                if (unit.mEffects == null)
                    continue;
                foreach (CarEffect effect in unit.mEffects)
                {
                    if (effect != null)
                        effect.Update(deltaTime);
                }
            }
        }
    }
}
