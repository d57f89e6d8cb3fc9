using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Page animations: fading a page in or out (0.2 s) and the popup (the page drawn inset by
/// amounts that move from one pair of values to another). When the last running animation of a
/// name on a page ends, the page's AnimCallBack(info) runs once. An animation with mDependsTime
/// (the default) stands still while the game's time is stopped; without it, it runs on.
/// </summary>
public class UiPageAnimationManager : Singleton<UiPageAnimationManager>
{
	private const float FADE_TIME = 0.2f;

	private class PageAnim
	{
		public AnimInfo mInfo;
		public UiPage mPage;
		public bool mIsFade;
		public float mFromAlpha;
		public float mToAlpha;
		public EaseType mEaseX;
		public EaseType mEaseY;
		public Vector2 mFrom;
		public Vector2 mTo;
		public float mTimeX;
		public float mTimeY;
		public float mElapsed;
	}

	private List<PageAnim> mAnims = new List<PageAnim>();

	public UiPageAnimationManager.AnimInfo AnimPageFadeIn(UiPage page, string animName, UiPageAnimationManager.EaseType ease)
	{
		return AddFade(page, animName, ease, 0f, 1f);
	}

	public UiPageAnimationManager.AnimInfo AnimPageFadeOut(UiPage page, string animName, UiPageAnimationManager.EaseType ease)
	{
		// A fade out starts from the current alpha, so cutting a fade in short does not make the
		// page jump.
		return AddFade(page, animName, ease, page.GetAlpha(), 0f);
	}

	public UiPageAnimationManager.AnimInfo AnimScalePopup(UiPage page, string animName, UiPageAnimationManager.EaseType easeX, UiPageAnimationManager.EaseType easeY, int fromX, int fromY, int toX, int toY, float timeX, float timeY)
	{
		PageAnim anim = NewAnim(page, animName, false);
		anim.mEaseX = easeX;
		anim.mEaseY = easeY;
		anim.mFrom = new Vector2(fromX, fromY);
		anim.mTo = new Vector2(toX, toY);
		anim.mTimeX = timeX;
		anim.mTimeY = timeY;
		// The inset is set at once, so the next draw already shows the start of the popup.
		page.SetPopupInset(anim.mFrom);
		return anim.mInfo;
	}

	public void Update(float deltaTime)
	{
		// The loop runs over a copy, because a page with no Unity object is dropped from the list
		// as the loop goes.
		PageAnim[] anims = mAnims.ToArray();
		List<PageAnim> finished = new List<PageAnim>();
		for (int i = 0; i < anims.Length; i++)
		{
			PageAnim anim = anims[i];
			// A page that has been destroyed loses its animation with no callback.
			if (!anim.mPage)
			{
				mAnims.Remove(anim);
				continue;
			}
			// While the animation waits, no time is added to it, so it resumes where it stopped.
			if (anim.mInfo.mDependsTime && Time.timeScale == 0f)
				continue;
			anim.mElapsed += deltaTime;
			if (Apply(anim))
				finished.Add(anim);
		}

		// Finished animations are removed before any callback, so IsRunning sees only those still
		// running.
		for (int i = 0; i < finished.Count; i++)
			mAnims.Remove(finished[i]);
		List<PageAnim> called = new List<PageAnim>();
		for (int i = 0; i < finished.Count; i++)
		{
			PageAnim anim = finished[i];
			// When a fade and a popup share a name on one page, the callback runs once, after both
			// have ended.
			if (IsRunning(anim.mPage, anim.mInfo.mAnimName) || Contains(called, anim.mPage, anim.mInfo.mAnimName))
				continue;
			called.Add(anim);
			anim.mPage.AnimCallBack(anim.mInfo);
		}
	}

	public void OnBeforeSceneDestroy()
	{
		mAnims.Clear();
	}

	private AnimInfo AddFade(UiPage page, string animName, EaseType ease, float from, float to)
	{
		PageAnim anim = NewAnim(page, animName, true);
		anim.mEaseX = ease;
		anim.mFromAlpha = from;
		anim.mToAlpha = to;
		anim.mTimeX = FADE_TIME;
		page.SetAlpha(from);
		return anim.mInfo;
	}

	/// <summary>
	/// A new fade (or popup) of a page replaces the one running on it.
	/// </summary>
	private PageAnim NewAnim(UiPage page, string animName, bool isFade)
	{
		// The animation it replaces is dropped with no callback.
		mAnims.RemoveAll(a => a.mPage == page && a.mIsFade == isFade);
		PageAnim anim = new PageAnim();
		anim.mInfo = new AnimInfo();
		anim.mInfo.mAnimName = animName;
		anim.mPage = page;
		anim.mIsFade = isFade;
		mAnims.Add(anim);
		return anim;
	}

	/// <summary>
	/// Sets the page to the animation's state at its elapsed time; true when it has ended. The
	/// popup inset is cleared at the end.
	/// </summary>
	private static bool Apply(PageAnim anim)
	{
		// A time of zero or less ends the animation on its first update.
		float tx = anim.mTimeX > 0f ? Mathf.Clamp01(anim.mElapsed / anim.mTimeX) : 1f;
		if (anim.mIsFade)
		{
			// For example, a fade in with easeOutQuad at 0.1 s gives tx 0.5, an eased value of
			// 0.75, and alpha 0.75.
			anim.mPage.SetAlpha(anim.mFromAlpha + (anim.mToAlpha - anim.mFromAlpha) * Ease(anim.mEaseX, tx));
			return tx >= 1f;
		}
		float ty = anim.mTimeY > 0f ? Mathf.Clamp01(anim.mElapsed / anim.mTimeY) : 1f;
		if (tx >= 1f && ty >= 1f)
		{
			// The inset goes to zero at the end, not to mTo.
			anim.mPage.SetPopupInset(Vector2.zero);
			return true;
		}
		anim.mPage.SetPopupInset(new Vector2(
			anim.mFrom.x + (anim.mTo.x - anim.mFrom.x) * Ease(anim.mEaseX, tx),
			anim.mFrom.y + (anim.mTo.y - anim.mFrom.y) * Ease(anim.mEaseY, ty)));
		return false;
	}

	private static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutQuad:
			// This is 2t - t²: for t = 0.5 it gives 0.75.
			return -t * (t - 2f);
		default:
			return t;
		}
	}

	private bool IsRunning(UiPage page, string animName)
	{
		return Contains(mAnims, page, animName);
	}

	private static bool Contains(List<PageAnim> list, UiPage page, string animName)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].mPage == page && list[i].mInfo.mAnimName == animName)
				return true;
		}
		return false;
	}

	public class AnimInfo
	{
		public string mAnimName;
		public bool mDependsTime = true;
	}

	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
	}
}
