/// <summary>
/// The dialog kind of the game's own dialogs: set up with a text, and for the gem shop, its two
/// pads.
/// </summary>
public class UiDialogIReadyGo : UiDialog
{
	/// <summary>
	/// Shows the dialog; a dialog that shows the text overrides it.
	/// </summary>
	public virtual void SetupPage(string str)
	{
		// The text is not used here.
		ShowModal();
	}

	/// <summary>
	/// Empty here; only a dialog with pads overrides these.
	/// </summary>
	public virtual void switchToGemPad()
	{
	}

	public virtual void switchToMoneyPad()
	{
	}
}
