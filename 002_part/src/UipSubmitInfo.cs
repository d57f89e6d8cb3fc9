/// <summary>
/// The mystery gift's contact page: the win text (PreSetText) and the player's phone number, typed
/// through the device's number edit dialog (a click on the number). OK closes the page and passes the
/// number to the dialog's OK callback; Cancel closes it and tells ChestManager the player gave up.
/// </summary>
[System.Serializable]
public class UipSubmitInfo : UiPage
{
	// 手机号码长度
	private const int PHONE_LENGTH = 11;

	public UiLabel mText;

	public UiLabelButton mPhone;

	public UiLabelButton mOKBtn;

	public UiLabelButton mCancelBtn;

	private CallSysDialog mCallSysDialog;

	public override void CreateChild()
	{
		AddControl(mText);
		AddControl(mPhone);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
	}

	public override void Init()
	{
		mOKBtn.SetText(GameMessageManager.Instance().GetString(1020));
		mCancelBtn.SetText(GameMessageManager.Instance().GetString(1006));
	}

	// 预先设置中奖说明
	public void PreSetText(string text)
	{
		mText.SetText(text);
	}

	// 弹出填写电话窗口
	public void SetupDialog(CallSysDialog dialog)
	{
		mCallSysDialog = dialog;
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;

		// Kept in a local, since OK and Cancel clear the field before hiding.
		CallSysDialog dialog = mCallSysDialog;
		if (button == mPhone)
		{
			InputPhone();
		}
		else if (button == mOKBtn)
		{
			mCallSysDialog = null;
			Hide();
			if (dialog.mOKCallBack != null)
				dialog.mOKCallBack(mPhone.mContext.GetText());
		}
		else if (button == mCancelBtn)
		{
			mCallSysDialog = null;
			Hide();
			// Cancel runs no callback of the dialog; ChestManager is told instead.
			ChestManager.Instance().OnGiveUpUploadPhoneNum();
		}
	}

	// 系统输入框填写号码
	private void InputPhone()
	{
		CallSysDialog edit = new CallSysDialog();
		// The edit dialog's title is the win text.
		edit.mTitle = mText.GetText();
		edit.mText = mPhone.mContext.GetText();
		edit.mEditChangeCallBack = OnEditPhone;
		// Input is capped at the 11 digits of PHONE_LENGTH.
		SystemCaller.Instance().CreateNumEditDialog(edit, PHONE_LENGTH);
	}

	private bool OnEditPhone(string str)
	{
		// Surrounding spaces are cut; every input is accepted.
		mPhone.SetText(str.Trim());
		return true;
	}
}
