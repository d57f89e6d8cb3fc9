using UnityEngine;

/// <summary>
/// The loading block: a modal page over the screen while the game waits for the network
/// (SystemCaller.CreateLoadingDialog / CancelLoadingDialog).
/// </summary>
[System.Serializable]
public class UipSystemBlock : UiPage
{
	public UiBox mBg;

	public override void CreateChild()
	{
		AddControl(mBg);
	}

	public void BeginHide()
	{
		// Hides at once.
		Hide();
	}
}
