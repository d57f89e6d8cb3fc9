/*
 * Runs two timed UI actions side by side on the same target, padding the shorter one with a delay
 * so both finish together. Longer lists are folded into nested pairs of spawns.
 */
using UnityEngine;

[System.Serializable]
public class UiSpawn : UiIntervalAction {
	
	protected UiFiniteTimeAction mActionOne;
	protected UiFiniteTimeAction mActionTwo;
	
	public UiSpawn() {}
	
	public static UiSpawn CreateWithTwoActions(UiFiniteTimeAction actionOne, UiFiniteTimeAction actionTwo)
	{
		UiSpawn ret = new UiSpawn();
		ret.InitWithTwoActions(actionOne, actionTwo);
		return ret;
	}

	public static UiSpawn Create(System.Array actionsArray)
    {
        return CreateWithArray(actionsArray);
    }

    public static UiSpawn CreateWithArray(System.Array actionsArray)
    {
        UiSpawn ret = null;

        uint count = (uint)(actionsArray.Length);
        // An empty array gives null.
        if (count == 0)
            return ret;

        UiFiniteTimeAction prev = actionsArray.GetValue(0) as UiFiniteTimeAction;
        // Folds left, so [a, b, c] becomes Spawn(Spawn(a, b), c); a single action is paired with
        // ExtraAction.Create() so the result is still a UiSpawn.
        if (count > 1)
        {
            for (uint i = 1; i < count; ++i)
                prev = UiSpawn.CreateWithTwoActions(prev, actionsArray.GetValue(i) as UiFiniteTimeAction);
        }
        else
            prev = UiSpawn.CreateWithTwoActions(prev, ExtraAction.Create());

        ret = (UiSpawn)prev;
        return ret;
    }
	
	public virtual bool InitWithTwoActions(UiFiniteTimeAction actionOne, UiFiniteTimeAction actionTwo)
	{
		if(actionOne == null || actionTwo == null)
		{
			UnityEngine.Debug.LogError("ActionOne Or ActionTwo is Null , Both of Them must be not null!!!");
			return false;
		}
		
		bool ret = false;
		
		float d1 = actionOne.GetDuration();
		float d2 = actionTwo.GetDuration();
		if(base.InitWithDuration(Mathf.Max(d1, d2)))
        {
            mActionOne = actionOne;
            mActionTwo = actionTwo;
			
			// For example, with d1 = 2 and d2 = 0.5 the duration is 2 and action two becomes
			// Sequence(actionTwo, Delay 1.5), so both children end at the same time.
			if( d1 > d2 )
			{
				mActionTwo = UiSequence.CreateWithTwoActions(actionTwo, UiDelayTime.Create(d1 - d2));
			}
			else
			if( d1 < d2 )
			{
				mActionOne = UiSequence.CreateWithTwoActions(actionOne, UiDelayTime.Create(d2 - d1));
			}
			
			ret = true;
        }
		
		return ret;
	}


	public override void StartWithTarget(UiControl target)
    {
		base.StartWithTarget(target);
        mActionOne.StartWithTarget(target);
        mActionTwo.StartWithTarget(target);
    }
	
	/// <summary>
	/// Children are stopped before the base action.
	/// </summary>
	public override void Stop()
    {
        mActionOne.Stop();
        mActionTwo.Stop();
		base.Stop();
    }

	public override void Update(float deltaTime)
    {
        if (mActionOne != null)
            mActionOne.Update(deltaTime);

        if (mActionTwo != null)
            mActionTwo.Update(deltaTime);
    }

    /// <summary>
    /// Reverses each padded child and swaps them, so a padding delay now runs before the reversed
    /// shorter action.
    /// </summary>
    public override UiFiniteTimeAction Reverse()
    {
		return CreateWithTwoActions(mActionTwo.Reverse(), mActionOne.Reverse());
    }
}
