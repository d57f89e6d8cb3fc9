/*
 * Bundles the font, alignment and text style used to draw a run of text. The copy constructor
 * builds fresh copies of all three parts, and the getters read through to them.
 */
using UnityEngine;

[System.Serializable]
public class NewStyle {
	public UIFont			_UIFont;
	public UITextAlign		_TextAlign;
	public UITextStyle		_TextStyle;
	
	public NewStyle() {
		_UIFont = new UIFont();
		_TextAlign = new UITextAlign();
		_TextStyle = new UITextStyle();
	}
	
	public NewStyle( NewStyle other ) {
		_UIFont = new UIFont( other._UIFont);
		_TextAlign = new UITextAlign( other._TextAlign );
		_TextStyle = new UITextStyle( other._TextStyle );
	}
	
	public virtual bool IsUseEdge() {
		return _TextStyle._Edge.IsUseEdge();
	}
	
	public virtual Font  GetFont() {
		// An unset or destroyed font fails Unity's bool test on Object, so the UiManager skin font
		// is used instead.
		if( !_UIFont.GetFont() )
			return Singleton<UiManager>.Instance().GetSkinFont();
		return _UIFont.GetFont();
	}
	
	public virtual Color GetColor() {
		return _TextStyle._Color;
	}
	
	public virtual int GetFontSize() {
		return _UIFont.GetFontSize();
	}
	
	public virtual FontStyle GetFontStyle() {
		return _UIFont.GetFontStyle();		
	}
}
