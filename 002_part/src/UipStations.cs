/// <summary>
/// The ranking race page (home's stations button): the event's title and text, a button that claims
/// the award while one is waiting, one that starts the ranked race and one back home.
/// </summary>
[System.Serializable]
public class UipStations : UiPage, IRanker
{
	public UiLabel mTitle;

	public UiLabel mInfo;

	public UiButton mGetAwardBtn;

	public UiButton mStartBtn;

	public UiButton mBackBtn;

	public override void CreateChild()
	{
		AddControl(mTitle);
		AddControl(mInfo);
		AddControl(mGetAwardBtn);
		AddControl(mStartBtn);
		AddControl(mBackBtn);
	}

	public override void OnShow()
	{
		// Register before asking, so the answer's UpdateRankerText reaches this page; the award
		// button first shows what the manager already holds.
		PlayerRankerManager.Instance().RegisterNotify(this);
		FlushGetAward();
		PlayerRankerManager.Instance().RequestInfo();
	}

	public override void OnHide()
	{
		// Dropped on hide, so a hidden page is not updated.
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}

	/// <summary>
	/// The award button is on only while the event has an award not yet claimed.
	/// </summary>
	public void FlushGetAward()
	{
		mGetAwardBtn.Enable(PlayerRankerManager.Instance().HasAwardNotGet());
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;

		if (button == mGetAwardBtn)
			PlayerRankerManager.Instance().BeginRequestGetAward();
		else if (button == mStartBtn)
			PlayerRankerManager.Instance().BeginMatch();
		else if (button == mBackBtn)
			Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipHome");
	}

	public void UpdateRankerText(G2C_GetRankInfo rankInfo)
	{
		mTitle.SetText(rankInfo.GetTitle());
		mInfo.SetText(rankInfo.GetInfo());
		// The award state is read again with each new info.
		FlushGetAward();
	}

	public void UpdateWinnerList(G2C_WinnerList winnerList)
	{
	}

	public void UpdateRanker(G2C_TopList topList)
	{
	}

	public void UpdateRankScore(int result)
	{
	}

	public void GetIMSI(string imsi)
	{
	}
}
