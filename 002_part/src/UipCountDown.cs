/*
 * Full-page 3-2-1 countdown followed by a start image. BeginCountDown resets the state and shows
 * the page. Tick advances time and picks the image, and DrawPage draws it centred with an alpha
 * that restarts each second. Four seconds after the start, EndCountDown stops counting and hides
 * the page.
 */
using UnityEngine;

[System.Serializable]
public class UipCountDown : UiPage
{
	public Texture2D mTexNumber1;

	public Texture2D mTexNumber2;

	public Texture2D mTexNumber3;

	public Texture2D mTexStart;

	private int mCurNum;

	private float mTickTime;

	private bool mBeginCount;

	private float mCurVal;

	private float mProcessVal;

	public override void CreateChild()
	{
	}

	public override void Init()
	{
		this.mCurNum = 0;
		this.mTickTime = 0f;
		this.mBeginCount = false;
		this.mCurVal = 0f;
		this.mProcessVal = 0f;
	}

	protected override void DrawPage(UiRenderState renderState)
	{
		base.DrawPage(renderState);
		Texture2D texture = null;
		switch (this.mCurNum)
		{
		case 0:
			texture = this.mTexStart;
			break;
		case 1:
			texture = this.mTexNumber1;
			break;
		case 2:
			texture = this.mTexNumber2;
			break;
		case 3:
			texture = this.mTexNumber3;
			break;
		}
		if ((Object)texture != (Object)null)
		{
			// The GUI alpha is saved and restored so the fade affects only this texture.
			float oldAlpha = GUI.color.a;
			float curVal = this.mCurVal;
			Color drawColor = GUI.color;
			drawColor.a = curVal;
			GUI.color = drawColor;
			// A right shift halves the gap to centre the texture. For example, page width 1024 and
			// texture width 200 give x = 412.
			int x = (((UiPage)this).GetWidth() - ((Texture)texture).width) >> 1;
			int y = (((UiPage)this).GetHeight() - ((Texture)texture).height) >> 1;
			GUI.DrawTexture(new Rect((float)x, (float)y, (float)((Texture)texture).width, (float)((Texture)texture).height), (Texture)texture, ScaleMode.StretchToFill, true);
			Color restoreColor = GUI.color;
			restoreColor.a = oldAlpha;
			GUI.color = restoreColor;
		}
	}

	protected override void Tick(float deltaTime)
	{
		if (!this.mBeginCount)
		{
			return;
		}
		this.mTickTime += deltaTime;
		this.mProcessVal += deltaTime;
		// The phase wraps each second so the fade restarts with every number. Clamp01 keeps it in
		// 0..1 even after a large deltaTime.
		if (this.mProcessVal > 1f)
		{
			this.mProcessVal -= 1f;
		}
		this.mProcessVal = Mathf.Clamp01(this.mProcessVal);
		this.mCurVal = MathExf.EaseInExpo(1f, 0f, this.mProcessVal);
		// The number shown is ceil(3 - t): t 0.5 shows 3, t 1.2 shows 2, t 2.9 shows 1. Between 3
		// and 4 seconds the start image (0) shows, and at 4 seconds the countdown ends.
		if (this.mTickTime < 3f)
		{
			this.mCurNum = Mathf.CeilToInt(3f - this.mTickTime);
		}
		else
		{
			this.mCurNum = 0;
		}
		if (this.mTickTime >= 4f)
		{
			this.EndCountDown();
		}
	}

	public override void BeginCountDown()
	{
		((UiPage)this).Start();
		this.mCurNum = 3;
		this.mTickTime = 0f;
		this.mBeginCount = true;
		this.mCurVal = 1f;
		this.mProcessVal = 0f;
		((UiPage)this).Show();
	}

	public override void EndCountDown()
	{
		this.mBeginCount = false;
		((UiPage)this).Hide();
	}
}
