/// <summary>
/// A page shown as a modal dialog.
/// </summary>
public class UiDialog : UiPage
{
	/// <summary>
	/// Shows the dialog modally; a dialog that tells someone when it hides keeps the callback.
	/// </summary>
	public virtual void ShowWithCallback(IPageHideCallback pageCallback)
	{
		ShowModal();
	}

	/// <summary>
	/// Closing a dialog is a plain Hide.
	/// </summary>
	public void CloseModal()
	{
		Hide();
	}
}
