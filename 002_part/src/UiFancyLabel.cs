/*
 * Lays out and draws rich text made of segments. Each segment's header picks a text style, click
 * type, link style and user data, or names an image. SetFancyText resets state and parses segments
 * into FancyTextPiece objects, placed left to right and wrapped at the control's width, and can
 * center each line. FinalProcessPiece then rewrites every piece's y so that pieces share a line
 * box and are centered vertically in it. ChangeTextAlignment can then shift everything inside
 * mShowRect. Clickable pieces get pooled buttons added as child controls, and Draw paints the
 * pieces only on Repaint events.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UiFancyLabel : UiControl {
	public bool mIsImageLabel = false;
	public List<FancyStyle>	mTextStyle;
	public List<LinkStyle>	mLinkStyle;
	public bool	mCenterText;
	/// <summary>
	/// mTextGapY is added below every line. mTextGapX only indents the first line, because line
	/// feeds reset x to 0.
	/// </summary>
	public int	mTextGapY;
	public int	mTextGapX;
	public bool	mUseShowRect;
	public Rect mShowRect;
	public EFancyRenderType	mRenderType = EFancyRenderType.Top;
	/// <summary>
	/// When true, the height is rebuilt from the content on each layout; when false, it is read
	/// before layout and restored afterwards.
	/// </summary>
	public bool mAutoHeight = true;
	public bool mIsChatImg = true;
	/// <summary>
	/// Cell size for images; its y is also the minimum line height in vertical alignment and the
	/// step between wrapped image rows.
	/// </summary>
	public Vector2 mImageWH;
	
	protected List<FancyTextPiece> mTextPieces;
	/// <summary>
	/// Start of the next piece in control-local coordinates; the y is provisional, since
	/// FinalProcessPiece recomputes every piece's y.
	/// </summary>
	protected Vector2 mNextPos;
	
	protected string _text;
	/// <summary>
	/// Collects the content of text segments that had a usable style, with headers removed; images
	/// add nothing to it.
	/// </summary>
	protected string _decoText;
	protected int _curLine;
	private int mOrgHeight;
	
	private ButtonCache mButtonCache;
	
	public UiFancyLabel() : base() {
		mTextStyle = new List<FancyStyle>();
		mLinkStyle = new List<LinkStyle>();
		mTextPieces = new List<FancyTextPiece>();
		
		_text = string.Empty;
		_decoText = string.Empty;
		_curLine = 0;
		mOrgHeight = 0;
		
		mButtonCache = new ButtonCache();
	}
	
	public UiFancyLabel(UiFancyLabel other) : base(other) {
		mTextStyle = other.mTextStyle;
		mLinkStyle = other.mLinkStyle;
		mCenterText = other.mCenterText;
		mTextGapX = other.mTextGapX;
		mTextGapY = other.mTextGapY;
		
		mTextStyle = new List<FancyStyle>();
		for( int i=0; i<other.mTextStyle.Count; i++) {
			mTextStyle.Add( new FancyStyle( other.mTextStyle[i] ) );
		}
	
		
		mLinkStyle = new List<LinkStyle>();
		for( int i=0; i<other.mLinkStyle.Count; i++) {
			mLinkStyle.Add( new LinkStyle( other.mLinkStyle[i] ) );
		}
		
		mTextPieces = new List<FancyTextPiece>();

		_text = string.Empty;
		_decoText = string.Empty;
		_curLine = 0;
		mOrgHeight = 0;
		
		mButtonCache = new ButtonCache();

	}
	
	public override void Init() {
		base.Init();
		InitData();
	}

	/// <summary>
	/// 这个是用来简单设置 超级文本 的 
	/// </summary>
	/// <param name='text'>
	/// Text.
	/// </param>
	public virtual void SetFancyText(string text) {
		// Null becomes empty, so the stored text is never null.
		if( string.IsNullOrEmpty(text) ) {
			text = string.Empty;
		}
		
		_text = text;
		//parser text
		InitData();
		if( text != string.Empty ) {
			// Any exception during parsing or layout leaves no pieces at all rather than a partial
			// layout.
			try {
				ProcessFancyText();
				FinalProcessPiece();
				if(mUseShowRect)
					ChangeTextAlignment();
			}
			catch( System.Exception) {
				mTextPieces.Clear();
				Debug.LogError("Error Text");
			}
		}
	}
	
	public virtual string GetText() {
		return _decoText;
	}
	
	/// <summary>
	/// Returns the text as stored, which ProcessFancyText may have prefixed with a style header.
	/// </summary>
	public virtual string GetOrgText() {
		return _text;
	}
	
	public virtual void SetRenderType( EFancyRenderType type ) {
		mRenderType = type;
	}
	
	/// <summary>
	/// Resets what SetFancyText builds: line counter, next position, child controls and pieces.
	/// Pooled buttons are released for reuse rather than destroyed. Init is then called on every
	/// non-null style.
	/// </summary>
	private void InitData() {
		_curLine = 0;
		_decoText = string.Empty;
		mNextPos = new Vector2(mTextGapX,0);
		ClearChild();
		mTextPieces.Clear();
		mButtonCache.ReleaseCache();
		
		if(mAutoHeight)
			SetHeight(0);
		else
			mOrgHeight = (int)GetHeight();
		
		foreach( FancyStyle style in mTextStyle ) {
			if( style != null) {
				style.Init();	
			}	
		}

		foreach( LinkStyle style in mLinkStyle ) {
			if( style != null) {
				style.Init();	
			}	
		}
	}
	
	
	private void ProcessFancyText() {
		// Text without any header becomes one segment with style id 1, which the decrement below
		// maps to mTextStyle[0].
		if( !_text.Contains("#")) {
			_text = "1#" + _text;
		}
		
		string[] textArray = null;
		if( !mIsImageLabel )
			textArray = FancyStyleConverter.ConvertToFancyText(_text, EConvertType.Text);
		else
			textArray = FancyStyleConverter.ConvertToFancyText(_text, EConvertType.TextAndImage);
		
		// The result is read as header and content pairs, so entry i is a header and entry i+1 its
		// content. Reading a missing content entry throws, which SetFancyText catches.
		for( int i=0; i<textArray.Length; i+=2) {
			if( mIsImageLabel && textArray[i].StartsWith("img") ) {	
				// For a header such as img,a,b the tokens after the first give clickType a and
				// image type b; a bare img yields null, and both stay 0.
				List<int> imgStyleArray = ConvertToImageStyleArray(textArray[i]);
				int clickType =0;
				int imgType = 0;
				if( imgStyleArray == null || imgStyleArray.Count <= 0) {
					
				}
				else {
					if( imgStyleArray.Count > 0 ) clickType = imgStyleArray[0];
					if( imgStyleArray.Count > 1 ) imgType = imgStyleArray[1];
				}
				
				ProcessImage( textArray[i+1],  clickType, imgType ); 
			}
			else if( textArray[i].Trim() != string.Empty) {
				// Header fields are comma-separated: text style id, click type, link style id and
				// user data. Ids are 1-based, and values not positive as int keep their defaults.
				// Parsed values 2,1,1,7 give style index 1, click type 1, link index 0 and user
				// data 7.
				List<uint> styleArray = ConvertToStyleArray( textArray[i].Trim() );
				int textStyleId = -1;
				int clickType = 0;
				int linkStyleId = -1;
				uint userDataUInt = 0;
				if( styleArray != null) {
					if(styleArray.Count > 0 && (int)styleArray[0]>0)
						textStyleId = (int)styleArray[0];
					if(styleArray.Count > 1 && (int)styleArray[1]>0)
						clickType = (int)styleArray[1];
					if(styleArray.Count > 2 && (int)styleArray[2]>0)
						linkStyleId = (int)styleArray[2];
					if( styleArray.Count > 3)
						userDataUInt = styleArray[3];
				}
				// A segment whose style id is missing or past the end of mTextStyle is dropped
				// with its content. A missing link id becomes -2 and is ignored later.
				if( textStyleId != -1) {
					--textStyleId;
					--linkStyleId;
					if( textStyleId < mTextStyle.Count ) {
						ProcessTextStyle( textArray[i+1], textStyleId, clickType, linkStyleId, userDataUInt );
					}
				}
			}
		}
		
		if( mCenterText)
			CenterText();
	}
	
	/// <summary>
	/// Walks pieces in list order and aligns each line once a piece of a later line appears, using
	/// the line's tallest piece but never less than mImageWH.y. Lines with no pieces, such as empty
	/// lines, add no height.
	/// </summary>
	private void FinalProcessPiece() {
		int curLine = 0;
		int lineHeight = (int)mImageWH.y;
		
		SetHeight(0);
		foreach ( FancyTextPiece piece in mTextPieces ) {
			if( piece.mLineIndex == curLine ) {
				if( piece.GetHeight() > lineHeight ) {
					lineHeight = piece.GetHeight();
				}
			}
			else if( piece.mLineIndex > curLine ) {
				AlignPiece( curLine, lineHeight );
				lineHeight = (int)Mathf.Max(mImageWH.y, piece.GetHeight());
				curLine = piece.mLineIndex;
			}
		}
		AlignPiece( curLine, lineHeight );
		
		if( !mAutoHeight )
			SetHeight(mOrgHeight);
	}
	
	/// <summary>
	/// The current height is the top of this line, so lines stack downward as the height grows.
	/// With top 0, line height 24 and a 16-high piece, the piece gets y 4 and the height becomes 20
	/// plus mTextGapY. The early return relies on nondecreasing line order.
	/// </summary>
	private void AlignPiece( int line, int maxHeight) {
		int beginX = (int)GetHeight();	
		foreach ( FancyTextPiece piece in mTextPieces ) {
			if( line == piece.mLineIndex) {
				piece.SetY( beginX + (maxHeight-piece.GetHeight())/2);
				if( mIsImageLabel ) {
					// SetY moves only the box, so the texture is centered again inside it.
					piece.SetImagePos(piece.GetX(), piece.GetY());
				}
				int height = piece.GetY() + piece.GetHeight() + mTextGapY;
				if( GetHeight() < height) {
					SetHeight(height);
				}
			} else if ( line < piece.mLineIndex ) {
				return;	
			}
		}
	}
	
	/// <summary>
	/// Each newline ends a line: the part before it is laid out, then a line feed advances y by
	/// that piece's text height plus mTextGapY. A fresh piece with its own button is made only
	/// after a non-empty part, so an empty part reuses the unused piece.
	/// </summary>
	private void ProcessTextStyle( string text, int textStyleId, int clickType, int linkStyleId, uint userDataUInt ) {
		FancyTextPiece piece = new FancyTextPiece( mTextStyle[textStyleId] );
		AddButtonControl( piece, clickType, linkStyleId, userDataUInt );
		if( text.Contains("\n")) {
			string[] textArray = text.Split("\n"[0]);
			int i=0;
			for( ; i<textArray.Length - 1;i++) {
				ProcessPiece( piece, textArray[i], clickType, linkStyleId, userDataUInt );
				LineFeed(piece); //换行
				if( textArray[i] != string.Empty ) {
					piece = new FancyTextPiece( mTextStyle[textStyleId]);	
					AddButtonControl( piece, clickType, linkStyleId, userDataUInt );
				}
			}

			ProcessPiece( piece, textArray[i], clickType, linkStyleId, userDataUInt );

		} else {
			ProcessPiece( piece, text, clickType, linkStyleId, userDataUInt );
		}
		_decoText += text;
	}
	
	
	
	/// <summary>
	/// Type 0 looks the key up with mIsChatImg; other values are cast to EGameImageType. A texture
	/// that is not found skips the image.
	/// </summary>
	private void ProcessImage( string imgKey, int clickType, int imgType) {
		Texture2D tex = null;
		if(imgType == 0)
			tex = GameImageManager.Instance().GetImageTexture(imgKey, mIsChatImg);
		else
			tex = GameImageManager.Instance().GetImageTextureByType(imgKey, (EGameImageType)imgType);
		
		if( !tex )
			return;
		
		FancyTextPiece piece = new FancyTextPiece();
		piece.SetTexture(tex);
		piece.SetTextureWH( mImageWH );

		// Wraps when the image would pass the right edge; image rows advance by mImageWH.y, not by
		// the actual piece height.
		if( mNextPos.x + piece.GetWidth() > GetWidth()) {
			mNextPos.x = 0;
			mNextPos.y = mNextPos.y + mImageWH.y + mTextGapY;
			_curLine ++;
		}
		
		
		piece.SetImagePos( (int)mNextPos.x, (int)mNextPos.y );
		mNextPos.x += piece.GetWidth();
		piece.mLineIndex = _curLine;
		// Link index 0 gives clickable images mLinkStyle[0] when that list is not empty; user data
		// is 0.
		AddButtonControl( piece, clickType, 0, 0 );
		mTextPieces.Add(piece);
	}
	
	private void ProcessPiece(FancyTextPiece piece, string text, int clickType, int linkStyleId, uint userDataUInt ) {
		if( string.IsNullOrEmpty(text) )
			return;
		
		// Example: width 100, x 60, and prefixes measuring 31 for three characters and 41 for
		// four. The scan stops at four characters, because 101 reaches 100, so three stay on this
		// line.
		if(piece.CalcContainSize(text).x + mNextPos.x <= GetWidth()) { //如果能够放得下这段内容
			AddPieceToList(piece, text);
		} else {//如果不能放下这段内容的话，找到最后一个能放下的字母
			string tmpStr = string.Empty;
			string endStr = string.Empty;
			int i=0;
			// Finds the first prefix that reaches the width; i is then the count of characters
			// that stay on this line. At the start of a line at least one stays, so the rest gets
			// shorter even where the width holds no character.
			for( ;i<text.Length;++i) {
				tmpStr = text.Substring(0,1+i);
				if( piece.CalcContainSize(tmpStr).x + mNextPos.x >=GetWidth()) {
					break;
				}
			}
			if( i == 0 && mNextPos.x == 0)
				i = 1;
			
			tmpStr = text.Substring(0, i);
			endStr = text.Substring(i);
			
			// If not even one character fits after the text before it, only a line break is made,
			// and with a null piece y does not advance, so the next line overlaps vertically.
			if( i == 0) {
				LineFeed(null);
			} else {
				AddPieceToList(piece, tmpStr);
				LineFeed(piece);
			}
			
			// The rest gets a new piece with the same style and its own button, so one wrapped
			// link becomes one clickable piece per line. Recursion ends when the rest is empty.
			piece = new FancyTextPiece( piece.GetStyle() );
			AddButtonControl( piece, clickType, linkStyleId, userDataUInt );
			ProcessPiece( piece, endStr,  clickType, linkStyleId, userDataUInt);
		}
	}
	
	/// <summary>
	/// The text must be set before SetPosition measures it.
	/// </summary>
	private void AddPieceToList(FancyTextPiece piece, string text) {
		piece.SetText(text);
		piece.SetPosition( (int)mNextPos.x, (int)mNextPos.y );
		mNextPos.x += piece.GetWidth();
		piece.mLineIndex = _curLine;
		mTextPieces.Add(piece);
	}
	
	private void LineFeed( FancyTextPiece piece) {
		_curLine ++;
		mNextPos.x = 0;
		if( piece != null)
			mNextPos.y += piece.CalcContainSize().y + mTextGapY;
	}
		
	/// <summary>
	/// Groups consecutive pieces of one line and shifts them right by half the unused width: width
	/// 200 with pieces totalling 120 shifts each by 40. The extra pass at i == Count flushes the
	/// last line. Only x changes.
	/// </summary>
	private void CenterText() {
		int curLine = 0;
		int width = 0;
		int curListNo = 0;
		
		for( int i=0; i<=mTextPieces.Count; ++i) {
			if( i<mTextPieces.Count && mTextPieces[i].mLineIndex == curLine) {
				width += mTextPieces[i].GetWidth();
			} else {
				int space = (int)((GetWidth() - width ) / 2);
				for( int j=curListNo;j<i;++j) {
					mTextPieces[j].IncPosX(space);
				}
				
				if( i == mTextPieces.Count )
					return;
				
				curListNo = i;
				width = mTextPieces[i].GetWidth();
				curLine = mTextPieces[i].mLineIndex;
			}
		}
	}
	
	/// <summary>
	/// Shifts every piece by the gap between mShowRect's height and the content height. With 100
	/// and 60, Center moves down 20 and Bottom moves down 40; content taller than the rect moves
	/// pieces up.
	/// </summary>
	private void ChangeTextAlignment() {
		if(!mUseShowRect)
			return;
		
		switch( mRenderType ) {
		case EFancyRenderType.Top:
			break;
		case EFancyRenderType.Center:{
			int deltaY = (int)(( mShowRect.height - GetHeight()) / 2 );	
			for( int i=0; i<mTextPieces.Count; ++i) {
				mTextPieces[i].IncPosY( deltaY );
			}
		}break;
		case EFancyRenderType.Bottom:{
			int deltaY = (int)((mShowRect.height - GetHeight() ));
			for( int i=0;  i<mTextPieces.Count; ++i) {
				mTextPieces[i].IncPosY( deltaY );
			}
		}break;
		};
	}
	
	
	

	
	/// <summary>
	/// Empty tokens are skipped, so 1,,3 yields two values and 3 is read as the click type.
	/// </summary>
	private List<uint> ConvertToStyleArray( string text ) {
		List<uint> styleArray = new List<uint>();
		string[] tmp = text.Split(","[0]);
		
		for( int i=0; i<tmp.Length; ++i) {
			if( !string.IsNullOrEmpty( tmp[i]) && tmp[i]!= string.Empty)
				styleArray.Add( CGameConvert.StringToUInt( tmp[i], 0));
		}
		return styleArray;
	}

	/// <summary>
	/// The first token is skipped, and -1 is the fallback passed to StringToInt for each later
	/// token.
	/// </summary>
	private List<int> ConvertToImageStyleArray( string text ) {
		if( text.Trim() == "img")
			return null;
		
		List<int> styleArray = new List<int>();
		string[] tmp = text.Split(","[0]);
		
		for( int i=1; i<tmp.Length; ++i) {
			if( !string.IsNullOrEmpty( tmp[i]) && tmp[i]!= string.Empty)
				styleArray.Add( CGameConvert.StringToInt( tmp[i], -1));
		}
		return styleArray;
	}
	
	/// <summary>
	/// Nothing happens for non-clickable pieces. Otherwise a pooled button becomes a child of the
	/// label, is flagged used, and gets the user data cast to int, so values above int.MaxValue
	/// turn negative. A link style is attached only for an index inside mLinkStyle.
	/// </summary>
	private void AddButtonControl( FancyTextPiece piece, int clickType, int linkStyleId, uint userDataUInt ) {
		if( piece == null || clickType == (int)EMouseClickType.None) {
			return;	
		}
		
		ButtonCacheData data = mButtonCache.GetUsableCache();
		piece.SetClickType( (EMouseClickType)clickType );
		if( data != null) {
			piece.SetButtonCache( data );
			AddChild(data.GetButton());
			data.UseThisButton();
			if( data.GetButton() != null) {
				data.GetButton().SetUserData( (int)userDataUInt );
			}
		}
		if( linkStyleId >=0 && linkStyleId < mLinkStyle.Count) {
			piece.SetLinkStyle( mLinkStyle[linkStyleId]);		
		}
	}
	
	/// <summary>
	/// Piece coordinates are relative to this group: mShowRect when set, otherwise the control's
	/// own rectangle.
	/// </summary>
	protected override void Draw(UiRenderState renderState) {
		Rect rect = GetRect();
		if( mUseShowRect)
			GUI.BeginGroup(mShowRect);
		else
			GUI.BeginGroup(rect);
		if( renderState.GetCurEvent() == EventType.Repaint) {
			for( int i=0; i< mTextPieces.Count; ++i)
				mTextPieces[i].Render();
		}
		GUI.EndGroup();		
	}
	
	/// <summary>
	/// Pooled buttons are released, which resets their user data; the pool keeps them.
	/// </summary>
	public override void OnBeforeDestroy() {
		base.OnBeforeDestroy ();
		mTextPieces.Clear();
		mButtonCache.ReleaseCache();
	}
}
