/// <summary>
/// The buy-props dialog: shows the CallSysDialog it is handed; OK and Cancel hide it and run the
/// dialog's callbacks with its mObject.
/// </summary>
[System.Serializable]
public class UipBuyItems : UiPage
{
    public UiLabel mTitle;
    public UiLabel mText;
    public UiLabel mExText;
    public UiLabelButton mOKBtn;
    public UiLabelButton mCancelBtn;

    CallSysDialog mMsg;

    public override void CreateChild()
    {
        AddControl(mTitle);
        AddControl(mText);
        AddControl(mExText);
        AddControl(mOKBtn);
        AddControl(mCancelBtn);
    }

    /// <summary>
    /// Shows msg, modal or not. Only one kind of window (0) exists.
    /// </summary>
    public void CreateWindow(CallSysDialog msg, bool isModal, int type)
    {
        mMsg = msg;
        mTitle.SetText(msg.mTitle);
        mText.SetText(msg.mText);
        mExText.SetText(msg.mExText);
        mOKBtn.SetText(msg.mOKText);
        mCancelBtn.SetText(msg.mCancelText);

        if (isModal)
            ShowModal();
        else
            Show();
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        // A click before any CreateWindow is ignored.
        if (type != 0 || mMsg == null) return;

        // The dialog is read into a local first, so a callback that opens a new dialog replaces
        // mMsg without changing which object this call passes.
        CallSysDialog msg = mMsg;
        if (button == mOKBtn)
        {
            // The page is hidden before the callback, so a dialog that the callback shows again
            // stays shown.
            Hide();
            if (msg.mOKCallBack != null) msg.mOKCallBack(msg.mObject);
        }
        else if (button == mCancelBtn)
        {
            Hide();
            if (msg.mCancelCallBack != null) msg.mCancelCallBack(msg.mObject);
        }
    }
}
