/*
 * Shows one map entry as a button with background, thumbnail, name, best time, lock icon and three
 * star slots, filled from UiMapBoxData by Setup. ChangeSelect starts a colour fade toward mColor1
 * or mColor2, and Tick advances it while the control is visible. Draw tints the children with the
 * current colour.
 */
using UnityEngine;

[System.Serializable]
public class UiMapBox : UiButton {
    public UiBox mBgBox;
    public UiBox mMapBox;
    public UiBox[] mStarList;
    public UiBox[] mGetStartList;
    public UiBox mLock;
    public UiLabel mMapName;
	public UiLabel mBestTime;
	public Color mColor1;
	public Color mColor2;
	public float mChangeTime = 0.5f;
	
	/// <summary>
	/// Starts as default(Color), with all components zero, until a fade changes it.
	/// </summary>
	private Color mColorPass;
	private Color mTargetColor;
	private float mTimePass;
	private bool mPlay;
	
    private UiMapBoxData mMapData;
   
    public UiMapBox() : base() {
		mPressScaleAnim = false;
    }

    /// <summary>
    /// Expects both star arrays of the source to hold at least three entries.
    /// </summary>
    public UiMapBox(UiMapBox other) : base(other) {
        mBgBox = new UiBox(other.mBgBox);
        mMapBox = new UiBox(other.mMapBox);
		mLock = new UiBox(other.mLock);
        mMapName = new UiLabel(other.mMapName);
		mBestTime = new UiLabel(other.mBestTime);
        mStarList = new UiBox[3];
        mGetStartList = new UiBox[3];
		this.mColor1 = other.mColor1;
		this.mColor2 = other.mColor2;
		this.mChangeTime = other.mChangeTime;
        for (int i = 0; i < 3; i++) {
            mStarList[i] = new UiBox(other.mStarList[i]);
            mGetStartList[i] = new UiBox(other.mGetStartList[i]);
        }
    }

    public override void CreateChild() {
        AddChild(mBgBox);
        AddChild(mMapBox);
		AddChild(mLock);
        AddChild(mStarList);
        AddChild(mGetStartList);
        AddChild(mMapName);
		AddChild(mBestTime);
    }

    public virtual void Setup(UiMapBoxData mapData) {
        if (mapData == null)
            return;
        mMapData = mapData;
        UpdateUi();
    }
	
	public virtual void ChangeSelect(bool select) {
		mPlay = true;
		mTimePass = 0;
		mTargetColor = select?mColor1:mColor2;
		// When the current colour already equals the target, no fade runs.
		if( mTargetColor == mColorPass) {
			mPlay = false;	
		}
	}
	
	public override void Tick(float deltaTime) {
		base.Tick (deltaTime);
		if( IsVisible() ) {
			if( mPlay) {
				mTimePass += deltaTime;
				// Lerps from the current colour, so each tick closes the fraction
				// mTimePass/mChangeTime of the remaining gap. With mChangeTime 0.5, a tick at 0.1
				// s closes 20%. The fade then snaps to the target at the end.
				mColorPass = Color.Lerp(mColorPass, mTargetColor, mTimePass / mChangeTime);

				if ( mTimePass >= mChangeTime) {
					mColorPass = mTargetColor;
					mPlay = false;	
				}
			}
		}
	}
	
	protected override void Draw(UiRenderState renderState) {
		base.Draw (renderState);
		Color srcColor = GUI.color;
		GUI.color = mColorPass;
		GUI.BeginGroup( GetRect() );
        for (int i = 0; i < _ChildList.Count; i++) {
			// Skips children lying entirely left of the scroll offset.
			if( GetX() + _ChildList[i].GetX() + _ChildList[i].GetWidth() < _ScrollOffset.x)
				continue;
			_ChildList[i].Render(renderState);
        }
        GUI.EndGroup();
		GUI.color = srcColor;
	}

    private void UpdateUi() {
        if (mMapData == null)
            return;
        mMapBox.SetTexture(mMapData.mLevelData.GetDefaultMapTexture());
        mMapName.SetText(mMapData.mMapName);
		mBestTime.SetText( TimeHelper.GetMatchTimeString(mMapData.mBestTime));
        for (int i = 0; i < 3; i++) {
            mGetStartList[i].Hide();
        }
        // Only the first mStarCount earned stars are shown again, so mStarCount must lie between 0
        // and 3.
        for (int i = 0; i < mMapData.mStarCount; i++) {
            mGetStartList[i].Show();
        }
		mLock.SetVisible( mMapData.mIsLock);
    }

    public override void OnProcessResume() {
        mMapName.OnProcessResume();
		mBestTime.OnProcessResume();
    }
}
