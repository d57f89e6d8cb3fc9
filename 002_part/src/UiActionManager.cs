using System.Collections.Generic;

/// <summary>
/// Runs the actions started by UiControl.RunUiAction: each frame every action steps by the frame
/// time; a finished action is stopped and dropped.
/// </summary>
public class UiActionManager
{
	/// <summary>
	/// UiDialog.cs
	/// </summary>
	private class ActionEntry
	{
		/// <summary>
		/// UiEaseBounceOut.cs
		/// </summary>
		public UiFiniteTimeAction mAction;
		/// <summary>
		/// UiEaseElasticOut.cs
		/// </summary>
		public UiControl mTarget;
		/// <summary>
		/// UiFadeIn.cs
		/// </summary>
		public bool mRemoved;
	}

	/// <summary>
	/// UiFiniteTimeAction.cs
	/// </summary>
	private static UiActionManager mInstance = null;

	/// <summary>
	/// UiIntervalAction.cs
	/// </summary>
	private List<ActionEntry> mActions = new List<ActionEntry>();

	/// <summary>
	/// UiLabelButton.cs
	/// </summary>
	public static UiActionManager Instance()
	{
		if (mInstance == null) mInstance = new UiActionManager();
		return mInstance;
	}

	/// <summary>
	/// UiNumber.cs
	/// </summary>
	public void Initialize()
	{
		mActions.Clear();
	}

	public void Update(float deltaTime)
	{
		StepActions(deltaTime);
	}

	/// <summary>
	/// While the game's time is stopped the UI actions go on with the real frame time.
	/// </summary>
	public void UpdatePause(float deltaTime)
	{
		StepActions(deltaTime);
	}

	/// <summary>
	/// The action starts on its target at once; its first Step comes with the next StepActions.
	/// </summary>
	internal void AddAction(UiFiniteTimeAction action, UiControl target)
	{
		ActionEntry entry = new ActionEntry();
		entry.mAction = action;
		entry.mTarget = target;
		mActions.Add(entry);
		action.StartWithTarget(target);
	}

	internal void RemoveAllActionsFromTarget(UiControl target)
	{
		// Walks backwards so that RemoveAt does not skip the entry after a removed one.
		for (int i = mActions.Count - 1; i >= 0; i--)
		{
			if (mActions[i].mTarget == target)
			{
				// Marked as well as removed, so a StepActions loop already running over its
				// snapshot skips it. No Stop is called here.
				mActions[i].mRemoved = true;
				mActions.RemoveAt(i);
			}
		}
	}

	private void StepActions(float deltaTime)
	{
		// A snapshot, so that actions added or removed while others step do not upset the loop.
		// Actions added now first step next frame.
		ActionEntry[] entries = mActions.ToArray();
		for (int i = 0; i < entries.Length; i++)
		{
			ActionEntry entry = entries[i];
			if (entry.mRemoved)
				continue;
			entry.mAction.Step(deltaTime);
			// Step may have removed this entry already, for example through a call-func that stops
			// the target's actions.
			if (!entry.mRemoved && entry.mAction.IsDone())
			{
				entry.mRemoved = true;
				mActions.Remove(entry);
				entry.mAction.Stop();
			}
		}
	}
}
