using UnityEngine;

/// <summary>
/// What a page's drawing pass hands to its controls: the GUI event being processed.
/// </summary>
public class UiRenderState
{
	/// <summary>
	/// The default is Repaint, so a state built with no event is a repaint pass.
	/// </summary>
	private EventType mCurEvent = EventType.Repaint;

	public UiRenderState()
	{
	}

	public UiRenderState(EventType curEvent)
	{
		mCurEvent = curEvent;
	}

	public EventType GetCurEvent()
	{
		return mCurEvent;
	}
}
