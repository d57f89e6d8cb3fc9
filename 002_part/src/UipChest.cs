public class UipChest : UiPage
{
    public void SetUpPage(string info, int prizeId) { }
    public void RollChestToReward(int rewardId) { }
}
