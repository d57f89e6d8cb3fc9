/*
 * Holds the parts the fancy label lays out. FancyStyle wraps one NewStyle, and LinkStyle groups
 * four FancyStyles for the normal, hover, press and disabled states. FancyTextPiece is one
 * positioned run of text, or one image, with an optional click button. Buttons come from
 * ButtonCache, a pool of ButtonCacheData entries that keep their UiButton between layouts and are
 * only flagged used or free. Each setter of a piece except SetImagePos pushes the piece's layout
 * rectangle to its button.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FancyStyle {
	public NewStyle 		_NewStyle;
	
	public FancyStyle() {
		_NewStyle = new NewStyle();
	}
	
	public FancyStyle( FancyStyle other ) {
		_NewStyle = new NewStyle( other._NewStyle );
	}
	
	/// <summary>
	/// Empty hook; the label calls it on every non-null style at the start of each layout.
	/// </summary>
	public virtual void Init() {
		
	}

	public virtual UIFont GetUIFont() {
		return _NewStyle._UIFont;
	}
	
	public virtual UITextAlign GetTextAlign() {
		return _NewStyle._TextAlign;
	}
	
	public virtual UITextStyle GetTextStyle() {
		return _NewStyle._TextStyle;
	}
	
	public virtual bool UseEdging() {
		return _NewStyle.IsUseEdge();
	}
	
	public virtual NewStyle GetStyle() {
		return _NewStyle;
	}
}

[System.Serializable]
public class LinkStyle {
	/// <summary>
	/// A piece switches to one of these states by reference, so edits to that FancyStyle show in
	/// every piece using it.
	/// </summary>
	public FancyStyle _NormalStyle;
	public FancyStyle _HoverStyle;
	public FancyStyle _PressStyle;
	public FancyStyle _DisableStyle;
	
	public LinkStyle() {
		_NormalStyle = new FancyStyle();
		_HoverStyle = new FancyStyle();
		_PressStyle = new FancyStyle();
		_DisableStyle = new FancyStyle();
	}
	
	public LinkStyle( LinkStyle other ) {
		_NormalStyle = new FancyStyle( other._NormalStyle );
		_HoverStyle = new FancyStyle( other._HoverStyle );
		_PressStyle = new FancyStyle( other._PressStyle );
		_DisableStyle = new FancyStyle( other._DisableStyle );
	}
	
	public virtual void Init(){
		_NormalStyle.Init();
		_HoverStyle.Init();
		_PressStyle.Init();
		_DisableStyle.Init();
	}
	
	public virtual FancyStyle GetNormalStyle() {
		return _NormalStyle;
	}
	
	public virtual FancyStyle GetHoverStyle() {
		return _HoverStyle;
	}
	
	public virtual FancyStyle  GetPressStyle() {
		return _PressStyle;
	}
	
	public virtual FancyStyle GetDisableStyle() {
		return _DisableStyle;
	}
}

[System.Serializable]
public class FancyTextPiece {
	/// <summary>
	/// Image pieces built with the parameterless constructor have no style; Render, and
	/// CalcContainSize with non-empty text, need one.
	/// </summary>
	private FancyStyle		_style;
	private LinkStyle		_linkStyle;
	/// <summary>
	/// _Rect is the layout box, sized from the measured text or, for an image, by SetTextureWH.
	/// _imgRect is where the texture is drawn inside that box.
	/// </summary>
	private Rect			_Rect;
	private Rect			_imgRect;
	private string			_text;
	private Texture2D		_image;
	private EMouseClickType _clickType;
	private ButtonCacheData _btnCache;
	/// <summary>
	/// Visual line index set by the label; pieces are added in nondecreasing line order, which the
	/// label's alignment passes rely on.
	/// </summary>
	public int				mLineIndex;
	
	public FancyTextPiece() {
		_clickType = EMouseClickType.None;
		_btnCache = null;
	}
	
	public FancyTextPiece(FancyStyle style) {
		_style = style;
		_clickType = EMouseClickType.None;
		_btnCache = null;
		_linkStyle = null;
	}
	
	public FancyTextPiece( FancyStyle style, LinkStyle linkStyle) {
		_style = style;
		_linkStyle = linkStyle;
		_clickType = EMouseClickType.None;
		_btnCache = null;
	}

	public virtual void Init() {
		_Rect = new Rect(0,0,0,0);
		_imgRect = new Rect(0,0,0,0);
	}

	/// <summary>
	/// An image takes precedence over text; a text piece with no style draws nothing.
	/// </summary>
	public virtual void Render() {
		if( !_image && _style != null) {
			UIDraw.DrawText( _Rect, _text, _style.GetUIFont(), _style.GetTextStyle(), _style.GetTextAlign(), false );
		}
		else if(_image ) {
			GUI.DrawTexture(_imgRect, _image, ScaleMode.ScaleToFit);
		}
	}
	
	public virtual void SetLinkStyle(LinkStyle linkStyle) {
		_linkStyle = linkStyle;	
	}
	
	public virtual LinkStyle GetLinkStyle() {
		return _linkStyle;	
	}
	
	public virtual void SetText(string text) {
		_text = text;
	}
	
	public virtual string GetText() {
		return _text;
	}
	
	/// <summary>
	/// Needs a non-null texture, since its size is read; the draw rectangle takes the texture's
	/// pixel size.
	/// </summary>
	public virtual void SetTexture(Texture2D tex) {
		_image = tex;
		_imgRect.width = tex.width;
		_imgRect.height = tex.height;
	}
	
	/// <summary>
	/// Makes the box at least wh in each direction but never smaller than the texture: with wh
	/// (32,32) and a 40x20 texture the box becomes 40x32.
	/// </summary>
	public virtual void SetTextureWH( Vector2 wh) {
		if( wh.x >= _imgRect.width )
			_Rect.width = wh.x;
		else
			_Rect.width = _imgRect.width;
		
		if( wh.y >= _imgRect.height)
			_Rect.height = wh.y;
		else
			_Rect.height = _imgRect.height;
		if( _btnCache != null && _btnCache.GetButton() != null) {
			_btnCache.GetButton().SetRect( _Rect );
		}
	}
	
	public virtual Texture2D GetTexture() {
		return _image;
	}
	
	/// <summary>
	/// The size comes from measuring the current text, so SetText must come first.
	/// </summary>
	public virtual void SetPosition(int x, int y) {
		Vector2 tmp = CalcContainSize();
		_Rect = new Rect(x,y,tmp.x, tmp.y);
		if( _btnCache != null && _btnCache.GetButton() != null) {
			_btnCache.GetButton().SetRect( _Rect );
		}
	}
	
	/// <summary>
	/// Moves the box, then centers the texture in it. A 40x32 box at (0,0) holding a 40x20 texture
	/// puts the texture at (0,6). The button rectangle is left unchanged.
	/// </summary>
	public virtual void SetImagePos(int x, int y) {
		_Rect.x = x;
		_Rect.y = y;
		_imgRect.x = _Rect.x + (_Rect.width - _imgRect.width) / 2;
		_imgRect.y = _Rect.y + (_Rect.height - _imgRect.height) / 2;
	}
	
	/// <summary>
	/// Shifts both rectangles, then re-applies x through SetX only so the button moves with them.
	/// </summary>
	public virtual void IncPosX(int x) {
		_Rect = new Rect(x+ _Rect.x, _Rect.y, _Rect.width, _Rect.height);
		_imgRect.x += x;
		SetX((int)_Rect.x);
	}
	
	public virtual void IncPosY(int y) {
		_Rect = new Rect( _Rect.x, _Rect.y + y, _Rect.width, _Rect.height);
		_imgRect.y += y;
		SetY((int)_Rect.y);
	}
	
	public virtual void SetX(int x) {
		_Rect.x = x;
		if( _btnCache != null && _btnCache.GetButton() != null) {
			_btnCache.GetButton().SetRect( _Rect );
		}
	}
	
	public virtual void SetY(int y) {
		_Rect.y = y;
		if( _btnCache != null && _btnCache.GetButton() != null) {
			_btnCache.GetButton().SetRect( _Rect );
		}
	}
	
	public virtual int GetY() {
		return (int)_Rect.y;
	}
	
	public virtual int GetX() {
		return (int)_Rect.x;
	}
	
	public virtual int GetWidth() {
		return (int)_Rect.width;
	}
	
	public virtual int GetHeight() {
		return (int)_Rect.height;
	}
	
	public virtual FancyStyle GetStyle() {
		return _style;	
	}
	
	public virtual Vector2 CalcContainSize() {
		return CalcContainSize(_text);
	}
	
	/// <summary>
	/// Spaces are measured as '[' characters, and one pixel is added to the width. Null or empty
	/// text measures as zero without touching the style.
	/// </summary>
	public virtual Vector2 CalcContainSize(string txt) {
		if( !string.IsNullOrEmpty(txt) ) {
			string tmpText = txt.Replace(" ", "[");
			Vector2 rtn = UIDraw.CalcTextSize( tmpText, _style.GetUIFont(), _style.GetTextStyle(), false);
			rtn.x += 1;
			return rtn;
		}
		return Vector2.zero;
	}
	
	public virtual void SetButtonCache( ButtonCacheData cache ) {
		_btnCache = cache;
	}
	
	public virtual UiButton GetClickButton() {
		if( _btnCache != null && _btnCache.GetButton() != null) {
			return _btnCache.GetButton();
		}
		return null;
	}
	
	public virtual void ReleaseButtonCache() {
		if( _btnCache != null )
			_btnCache.ReleaseThisButton();
	}
	
	public virtual void SetClickType(EMouseClickType type) {
		_clickType = type;
	}
	
	public virtual EMouseClickType GetClickType() {
		return _clickType;
	}
	
	/// <summary>
	/// These swap only the style used for drawing, and do nothing without a link style. The box
	/// keeps the size measured with the old style.
	/// </summary>
	public virtual void ChangeNormalLinkStyle() {
		if( _linkStyle != null ) {
			_style = _linkStyle.GetNormalStyle();	
		}
	}
	public virtual void ChangeHoverLinkStyle() {
		if( _linkStyle != null ) {
			_style = _linkStyle.GetHoverStyle();	
		}
	}
	
	public virtual void ChangePressLinkStyle() {
		if( _linkStyle != null ) {
			_style = _linkStyle.GetPressStyle();	
		}
	}
	
	public virtual void ChangeDisableLinkStyle() {
		if( _linkStyle != null ) {
			_style = _linkStyle.GetDisableStyle();	
		}
	}

}

[System.Serializable]
public class ScrollSetting {
	public bool mShowScroll;
	public Rect mScrollRect;
	
	public ScrollSetting() {
	}
	
	public ScrollSetting(ScrollSetting other) {
		mShowScroll = other.mShowScroll;
		mScrollRect = other.mScrollRect;
	}
	
	public virtual bool IsShowScroll() {
		return mShowScroll;
	}
	
	public virtual Rect GetScrollRect() {
		return mScrollRect;
	}
}

/// <summary>
/// Owns one UiButton for its whole life; the used flag only marks whether a piece currently holds
/// it.
/// </summary>
[System.Serializable]
public class ButtonCacheData {
	UiButton mButton;
	bool mUseState;
	
	public ButtonCacheData() {
		mButton = new UiButton();
		mUseState = false;
	}
	
	public virtual UiButton GetButton() {
		return mButton;
	}
	
	public virtual UiButton UseThisButton() {
		mUseState = true;
		return mButton;
	}
	
	/// <summary>
	/// Frees the entry for reuse and sets the button's user data to 0; the button object itself is
	/// kept.
	/// </summary>
	public virtual void ReleaseThisButton() {
		mUseState = false;
		mButton.SetUserData(0);
	}
	
	public virtual bool IsUsed() {
		return mUseState;	
	}
}


[System.Serializable]
public class ButtonCache {
	public List<ButtonCacheData> mCacheList;
	
	public ButtonCache() {
		mCacheList = new List<ButtonCacheData>();
	}
	
	/// <summary>
	/// Returns the first non-null entry not flagged used, or else appends a new one. It does not
	/// flag the entry, so callers must call UseThisButton, or the next call returns the same entry.
	/// </summary>
	public virtual ButtonCacheData GetUsableCache() {
		for( int i=0; i<mCacheList.Count; ++i)  {
			if ( mCacheList[i] != null && !mCacheList[i].IsUsed() ) {
				return mCacheList[i];	
			}
		}
		ButtonCacheData newData = CreateNewCache();
		return newData;
	}
	
	/// <summary>
	/// Drops every entry, unlike ReleaseCache, which keeps them all for reuse.
	/// </summary>
	public virtual void ClearCache() {
		mCacheList.Clear();
	}
	
	public virtual void ReleaseCache() {
		for( int i=0; i<mCacheList.Count; ++i) {
			if( mCacheList[i] != null)
				mCacheList[i].ReleaseThisButton();
		}
	}
	
	public virtual int GetCacheCount() {
		return mCacheList.Count;
	}
	
	private ButtonCacheData CreateNewCache() {
		ButtonCacheData cache = new ButtonCacheData();
		mCacheList.Add(cache);
		return cache;
	}
}
