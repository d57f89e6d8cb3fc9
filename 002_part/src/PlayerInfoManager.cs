/*
 * Keeps the player's profile in memory and mirrors it into PlayerSettingsManager: agreement and
 * first-run flags, prop and chest counts, play time, and per-prop buy and use counters. Instance()
 * builds the single object lazily, and the constructor loads every persisted value once. Prop and
 * chest changes are clamped to 0..MAX_PROP, written and saved, then pushed to registered
 * IPropertyUpdate listeners between BeginNotify and EndNotify. Buying a prop runs PopBuyProp or
 * PopBuyPropInGame, which may pause play and record the prop in mToBuyItem. A dialog callback or
 * GotoBuyProp then charges the wallet and calls BuyItem, which counts the purchase and ends in
 * PropAddition.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerInfoManager {
	/// <summary>
	/// Created on the first Instance() call and reused afterwards.
	/// </summary>
	static PlayerInfoManager mInstance;
	/// <summary>
	/// Units of a prop granted per purchase; it also multiplies the per-unit price in PopBuyProp.
	/// </summary>
	public const int BUY_PROP_COUNT = 10;
	/// <summary>
	/// Upper bound for every prop count and for the chest count.
	/// </summary>
	public const int MAX_PROP = 99;
	/// <summary>
	/// Settings keys; changing one makes the constructor read a different entry, so saved values
	/// are no longer found.
	/// </summary>
	const string IS_AGREE_AGREEMENT = "PlayerInfoManager_IsAgreeAgreement";
	const string IS_FIRST_IN_GAME = "PlayerInfoManager_IsFirstInGame";
	const string IS_ONCE_BUY_ITEM = "PlayerInfoManager_IsOnceBuyItem";
	const string IS_PRESENT_INIT_GIFT = "PlayerInfoManager_IsPresentInitGift";
	const string USER_PROP_COUNT = "PlayerInfoManager_User_Prop_Count";
	/// <summary>
	/// These keys have no class prefix, unlike the ones above.
	/// </summary>
	const string ENTER_GAME_TIMES = "EnterTimeCount";
	const string CHEST_COUNT = "ChestCount";
	const string TOTAL_TIME = "TOTAL_TIME";


	/// <summary>
	/// The {0} slot is filled with an EPropertyType name to form one key per counted prop.
	/// </summary>
	readonly string ITEM_USE_COUNT = "ITEM_{0}_USE_COUNT";
	readonly string ITEM_BUY_COUNT = "ITEM_{0}_BUY_COUNT";

	const string SPRING_BAG = "Spring_Bag";
	const string NEW_BEE = "New_Bee";
	const string ITEM_BAG = "Item_Bag";
	const string HIGHCAR_BAG = "HighCar_Bag";
	const string HIGHCAR2_BAG = "HighCar2_Bag";
	const string ROLE_BAG = "Role_Bag";
	const string LUCKY_BAG = "Lucky_Bag";
	// ReSharper disable once InconsistentNaming
	private List<IPropertyUpdate> mNotifyList = new List<IPropertyUpdate>();
	/// <summary>
	/// Removals requested while a notification loop runs; EndNotify applies them.
	/// </summary>
	List<IPropertyUpdate> mPendingDelList = new List<IPropertyUpdate>();
	/// <summary>
	/// True only between BeginNotify and EndNotify, making UnRegisterNotify defer removals.
	/// </summary>
	bool mLockNotify = false;

	bool mIsAgree = false;
	bool mIsOnceBuyItem = false;
	/// <summary>
	/// These defaults are replaced by the constructor's reads from settings.
	/// </summary>
	bool mIsFirstInGame = true;
	bool mIsPresentInitGift = true;

	int mSelectedPage = 1;
	int mAutoBuyProp = 0;
	int mSelectedFeetId = 0;

	int mSpringBag = 226598;
	int mNewBee = 217683;
	int mItemBag = 121546;
	int mHighCar = 159753;
	int mHighCar2 = 151548;
	int mGiftRole = 179364;
	int mLuckyBag = 169364;

	int mEnterTimeCount = 0;
	int mChestCount = 0;


	bool mRemindSB;

	/// <summary>
	/// Prop id as a decimal string mapped to its count as a decimal string; the whole map is stored
	/// under USER_PROP_COUNT.
	/// </summary>
	Dictionary<string, string> mPropDict = new Dictionary<string, string>();
	/// <summary>
	/// Persisted purchase counters keyed by EPropertyType names; BuyItem decides which prop bumps
	/// which counter.
	/// </summary>
	uint mAccBuyCount;
	uint mAttackBuyCount;
	uint mShadowBuyCount;
	uint mShieldBuyCount;

	uint mTotalTime;
	/// <summary>
	/// Indexes 0..3 match prop ids 1..4 in PropAddition and the PropAcc, PropAttack, PropShadow,
	/// PropShield keys.
	/// </summary>
	uint[] mItemUseCount = new uint[4];
	/// <summary>
	/// Time.time value up to which play time has already been added to mTotalTime.
	/// </summary>
	float mLastTime;

	bool mRemindItemBag = true;
	bool mRemindCar = true;
	bool mOrderBagConfirm = true;

	/// <summary>
	/// Prop chosen for the pending purchase dialog; 0 means none is pending.
	/// </summary>
	int mToBuyItem;

	/// <summary>
	/// Private, so Instance() is the only way to build it; every persisted field is read here once.
	/// </summary>
	PlayerInfoManager() {
		mIsAgree = PlayerSettingsManager.Instance().GetBoolean(IS_AGREE_AGREEMENT, false);
		mIsFirstInGame = PlayerSettingsManager.Instance().GetBoolean(IS_FIRST_IN_GAME, true);
		mIsPresentInitGift = PlayerSettingsManager.Instance().GetBoolean(IS_PRESENT_INIT_GIFT, false);
		mIsOnceBuyItem = PlayerSettingsManager.Instance().GetBoolean(IS_ONCE_BUY_ITEM, false);
		// Seeds a "0" entry for each EPropertyType value so the map has a default for each prop
		// type.
		var array = System.Enum.GetValues(typeof (EPropertyType));
		if (array != null) {
			for (var i = 0; i < array.Length; i++) {
				var value = Convert.ToInt32(array.GetValue(i));
				mPropDict.Add(value.ToString(), "0");
			}
		}
		// The seeded map is handed in as the default and replaced by whatever GetDictionary
		// returns.
		mPropDict = PlayerSettingsManager.Instance().GetDictionary(USER_PROP_COUNT, mPropDict, true);

		// The bag fields are zeroed here rather than loaded, whatever their initializers say.
		mSpringBag = 0;
		mNewBee = 0;
		mItemBag = 0;
		mHighCar = 0;
		mHighCar2 = 0;
		mGiftRole = 0;
		mLuckyBag = 0;

		mEnterTimeCount = PlayerSettingsManager.Instance().GetInt(ENTER_GAME_TIMES, 0);
		mChestCount = PlayerSettingsManager.Instance().GetInt(CHEST_COUNT, 0);
		mTotalTime = PlayerSettingsManager.Instance().GetUInt(TOTAL_TIME);
		mAccBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropAcc.ToString());
		mAttackBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropAttack.ToString());
		mShadowBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropShadow.ToString());
		mShieldBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropShield.ToString());
		// Use counters are read in the same index order that PropAddition writes them.
		mItemUseCount[0] = PlayerSettingsManager.Instance().GetUInt(StringEx.ComposeString(ITEM_USE_COUNT, EPropertyType.PropAcc.ToString()));
		mItemUseCount[1] = PlayerSettingsManager.Instance().GetUInt(StringEx.ComposeString(ITEM_USE_COUNT, EPropertyType.PropAttack.ToString()));
		mItemUseCount[2] = PlayerSettingsManager.Instance().GetUInt(StringEx.ComposeString(ITEM_USE_COUNT, EPropertyType.PropShadow.ToString()));
		mItemUseCount[3] = PlayerSettingsManager.Instance().GetUInt(StringEx.ComposeString(ITEM_USE_COUNT, EPropertyType.PropShield.ToString()));
	}

	/// <summary>
	/// No locking is used, so the first call decides the instance for all callers.
	/// </summary>
	public static PlayerInfoManager Instance() {
		if(mInstance == null)
			mInstance = new PlayerInfoManager();
			
		return mInstance;
	}
	#region tatal time
	/// <summary>
	/// Whole seconds are added and the fraction is carried to the next call: with mLastTime at 10.0
	/// and Time.time at 12.7, 2 is added and mLastTime becomes 12.0. mLastTime starts at 0, so the
	/// first call counts from startup.
	/// </summary>
	public void UpdateTotalTime()	{
		mTotalTime += (uint)(Time.time - mLastTime);
		mLastTime += (uint)(Time.time - mLastTime);

		// Written on every call, but unlike ChestAddition no Save() follows.
		PlayerSettingsManager.Instance().SetUInt(TOTAL_TIME, mTotalTime);
	}

	public uint GetTotalTime() {
		return mTotalTime;
	}

	public uint[] GetItemUseCount()
	{
		return mItemUseCount;
	}

	/// <summary>
	/// Each counter saturates at 255, so 300 purchases report as 255; the order is Acc, Attack,
	/// Shadow, Shield.
	/// </summary>
	public byte[] GetBuyPropCount()
	{
		byte[] byes = new byte[4];

		byes[0] = (byte)(mAccBuyCount <= byte.MaxValue ? mAccBuyCount : byte.MaxValue);
		byes[1] = (byte)(mAttackBuyCount <= byte.MaxValue ? mAttackBuyCount : byte.MaxValue);
		byes[2] = (byte)(mShadowBuyCount <= byte.MaxValue ? mShadowBuyCount : byte.MaxValue);
		byes[3] = (byte)(mShieldBuyCount <= byte.MaxValue ? mShieldBuyCount : byte.MaxValue);

		return byes;
	}

	public uint GetChestCount()
	{
		return (uint)mChestCount;
	}

	/// <summary>
	/// Lowering stops when the count is already zero, and raising stops when it is exactly
	/// MAX_PROP; the count is kept within 0..MAX_PROP. The achievement counter only advances for
	/// positive additions.
	/// </summary>
	public void ChestAddition(int add)
	{
		if(mChestCount == 0 && 0 > add) return;
		if(MAX_PROP == mChestCount && 0 < add) return;

		// Example: at 97, adding 5 gives 102, which is cut to 99; at 2, adding -5 gives -3, which
		// becomes 0.
		mChestCount += add;
		if(0 > mChestCount) mChestCount = 0;
		if(MAX_PROP < mChestCount) mChestCount = MAX_PROP;
		PlayerSettingsManager.Instance().SetInt(CHEST_COUNT, mChestCount);
		PlayerSettingsManager.Instance().Save();

		// The full add is credited even when clamping kept less, e.g. 5 at 97 stores only 2.
		if(add > 0)
			AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_ChestPick, (uint)add);

		// Listeners receive the clamped count under the Chest property id.
		BeginNotify();
		for(int i = 0; i < mNotifyList.Count; i ++)
			mNotifyList[i].OnChangeProperty((int)EPropertyType.Chest, mChestCount);
		EndNotify();
	}
	#endregion

	/// <summary>
	/// Pre-increment, so the stored value is the new count; no Save() is called here.
	/// </summary>
	public void UpdateEnterTimeCount() {
		PlayerSettingsManager.Instance().SetInt(ENTER_GAME_TIMES, ++mEnterTimeCount);
	}

	/// <summary>
	/// Set by ShowSBInGarage once the spring bag page has been shown.
	/// </summary>
	public bool IsShowSB()		{
		return mRemindSB;
	}

	/// <summary>
	/// Shows the page only after the first-run flag is cleared and IsSpringBag() holds.
	/// </summary>
	public void ShowSBInGarage(){
		if(!GetIsFirstInGame() && IsSpringBag())
		{
			ShowSB();
			mRemindSB = true;
		}
	}

	public void ShowSBInGarage(int tag){
		if(!GetIsFirstInGame() && IsSpringBag())
		{
			ShowSB(tag);
			mRemindSB = true;
		}
	}

	public void ShowSB()	{
		// The page check relies on the type's bool conversion, so a missing page does nothing.
		var page = (UipNewYearGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipNewYearGiftBag));
		if(page){
			page.RefreshMask();
			page.ShowModal();
		}
	}
	
	/// <summary>
	/// The tag is applied before RefreshMask and ShowModal.
	/// </summary>
	public void ShowSB(int tag)	{
		var page = (UipNewYearGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipNewYearGiftBag));
		if(page)
		{
			page.SetPageTag(tag);
			page.RefreshMask();
			page.ShowModal();
		}
	}

	/// <summary>
	/// Saturates at 255, so 300 entries report as 255.
	/// </summary>
	public byte GetEnterGameTimeCount() {
		return mEnterTimeCount <= byte.MaxValue ? (byte)mEnterTimeCount : (byte)byte.MaxValue;
	}

	public void SetSelectedFeet(int feetId) {
		mSelectedFeetId = feetId;
	}
	public int GetSelectedFeet() {
		return mSelectedFeetId;
	}

	/// <summary>
	/// Maps a gift id to its bag check; ids not listed return false.
	/// </summary>
	public bool IsBuyGift(EGiftID id)
	{
		switch (id) {
			case EGiftID.EGID_GiftLucky:
				return IsLuckyBag();
			case EGiftID.EGID_GiftHighCar:
				return !IsHighCarBag2();
			case EGiftID.EGID_NewYearGiftBag:
				return !IsSpringBag();
			case EGiftID.EGID_BuyNewCar:
				return !IsHighCarBag();
			case EGiftID.EGID_ItemBag:
				return !IsItemBag();
			case EGiftID.EGID_GiftRole:
				return !IsRoleBag();
		}
		return false;
	}

	public bool IsSpringBag() {
		return false;
	}

	/// <summary>
	/// Each PropAddition call writes, saves and notifies on its own, so listeners hear four
	/// updates.
	/// </summary>
	public void PurchaseSpringBag() {
		PropAddition((int)PropType.EPT_SkyFly, 5);
		PropAddition((int)PropType.EPT_Acc, 5);
		PropAddition((int)PropType.EPT_Magnet, 5);
		PropAddition((int)PropType.EPT_Shield, 5);

		// Toast
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1007));
		mSpringBag = 0;
		PlayerSettingsManager.Instance().SetInt(SPRING_BAG, mSpringBag);

		var page = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
		if(page && page.IsVisible())
			page.ReFlashGiftList();
		ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
	}

	public bool IsItemBag() {
		return false;
	}

	/// <summary>
	/// Same flow as PurchaseSpringBag with 25 of each prop.
	/// </summary>
	public void PurchaseItemBag() {
		PropAddition((int)PropType.EPT_SkyFly, 25);
		PropAddition((int)PropType.EPT_Acc, 25);
		PropAddition((int)PropType.EPT_Magnet, 25);
		PropAddition((int)PropType.EPT_Shield, 25);

		// Toast
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1008));
		mItemBag = 0;
		PlayerSettingsManager.Instance().SetInt(ITEM_BAG, mItemBag);

		var page = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
		if(page && page.IsVisible())
			page.ReFlashGiftList();
		ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
	}

	public bool IsRemindItemBag() {
		return mRemindItemBag;
	}

	/// <summary>
	/// Opens the item bag page only if it is hidden, clears the reminder and returns true. In the
	/// Pop methods it sits last in the &amp;&amp; chain, so it runs only when the earlier checks
	/// pass.
	/// </summary>
	public bool RemindItemBag() {
		// For Item Gift ..
		var page = (UipItemBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipItemBag));
		if (page && !page.IsVisible())
			page.ShowModal();

		mRemindItemBag = false;
		return true;
	}

	public bool IsHighCarBag2() {
		return false;
	}

	public bool IsShowHighCarBag() {
		return false;
	}

	public bool IsHighCarBag() {
		return false;
	}

	/// <summary>
	/// Grants the car plus BUY_PROP_COUNT of each prop before clearing the flag and refreshing the
	/// gift list.
	/// </summary>
	public void PurchaseBuyNewCar() {
		GarageManager.Instance().AddBuyCar(12002);
		PropAddition((int)PropType.EPT_SkyFly, BUY_PROP_COUNT);
		PropAddition((int)PropType.EPT_Acc, BUY_PROP_COUNT);
		PropAddition((int)PropType.EPT_Magnet, BUY_PROP_COUNT);
		PropAddition((int)PropType.EPT_Shield, BUY_PROP_COUNT);

		mHighCar = 0;
		PlayerSettingsManager.Instance().SetInt(HIGHCAR_BAG, mHighCar);

		// Toast
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1009));
		var page = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
		if(page && page.IsVisible())
			page.ReFlashGiftList();
		ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
	}

	/// <summary>
	/// Same flow as PurchaseBuyNewCar with a different car and 20 of each prop.
	/// </summary>
	public void PurchaseHighCar() {
		GarageManager.Instance().AddBuyCar(12003);
		PropAddition((int)PropType.EPT_SkyFly, 20);
		PropAddition((int)PropType.EPT_Acc, 20);
		PropAddition((int)PropType.EPT_Magnet, 20);
		PropAddition((int)PropType.EPT_Shield, 20);

		mHighCar2 = 0;
		PlayerSettingsManager.Instance().SetInt(HIGHCAR2_BAG, mHighCar2);

		// Toast
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10001));
		var page = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
		if(page && page.IsVisible())
			page.ReFlashGiftList();
		ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
	}

	public bool IsRoleBag() {
		return false;
	}

	/// <summary>
	/// Unlocks the character, clears the role flag and refreshes the home gift list if it is
	/// visible.
	/// </summary>
	public void PurchaseRoleGift() {
		// Do Purchase Gift!
		CharacterManager.Instance().UnlockCharacter(2);

		mGiftRole = 0;
		PlayerSettingsManager.Instance().SetInt(ROLE_BAG, mGiftRole);

		// Toast
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10005));
		var page = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
		if(page && page.IsVisible())
			page.ReFlashGiftList();
		ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
	}

	public bool IsLuckyBag() {
		return false;
	}

	public void PurchaseLuckyGift() {
		return;
	}

	public void ShowGiftRoleBagPage() {
		var page = (UipGiftRole)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftRole));
		if (page && !page.IsVisible()) page.ShowModal();
	}

	public void ShowGiftLuckyBagPage() {
	}

	public bool IsRemindCar() {
		return mRemindCar;
	}

	public void ShowCarPage() {
		var page = (UipBuyNewCar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyNewCar));
		if(page && !page.IsVisible()) page.ShowModal();
	}

	public void ShowHighCarPage() {
		var page = (UipGiftHighCar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftHighCar));
		if(page && !page.IsVisible()) page.ShowModal();
	}

	public void ShowHighCarPage(int tag) {
		var page = (UipGiftHighCar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftHighCar));
		if(page && !page.IsVisible())
		{
			page.SetPageTag(tag);
			page.ShowModal();
		}
	}

	public void ShowItemBagPage() {
		var page = (UipItemBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipItemBag));
		if (page && !page.IsVisible()) page.ShowModal();
	}

	public void ShowItemBagPage(int tag) {
		var page = (UipItemBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipItemBag));
		if (page && !page.IsVisible())
		{
			page.SetPageTag(tag);
			page.ShowModal();
		}
	}

	/// <summary>
	/// Set by each Order method before ordering; ResetConfirmState puts it back to true.
	/// </summary>
	public bool IsConfirm() {
		return mOrderBagConfirm;
	}

	public void ResetConfirmState() {
		mOrderBagConfirm = true;
	}

	/// <summary>
	/// The flag is stored first, so IsConfirm already reflects this order while OrderItem runs.
	/// </summary>
	public void OrderCarBag(bool confirm) {
		mOrderBagConfirm = confirm;
		PurchaseManager.Instance().OrderItem(20003);
	}

	public void OrderHighCarBag(bool confirm) {
		mOrderBagConfirm = confirm;
		PurchaseManager.Instance().OrderItem(20004);
	}

	public void OrderRoleBag(bool confirm) {
		mOrderBagConfirm = confirm;
		PurchaseManager.Instance().OrderItem(20005);
	}

	public void OrderLuckyBag(bool confirm) {
		mOrderBagConfirm = confirm;
		PurchaseManager.Instance().OrderItem(20006);
	}

	public void RemindCar() {
		ShowCarPage();
		mRemindCar = false;
	}

	public bool IsNewBee() {
		return false;
	}

	public void PurchaseNewbee() {
	}
	// For Notify
	public void RegisterNotify(IPropertyUpdate notify) {
		// A listener that is already registered is ignored; one added during a notify loop is
		// still called in that pass, because the loop re-reads Count.
		if(!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}
	/// <summary>
	/// Removing during a notify loop would shift indexes and skip the next listener, so the removal
	/// is queued instead.
	/// </summary>
	public void UnRegisterNotify(IPropertyUpdate notify) {
		if(!mLockNotify) {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
        else {
			if(!mPendingDelList.Contains(notify))
				mPendingDelList.Add(notify);
		}
	}
	void BeginNotify() {
		mLockNotify = true;
	}
	/// <summary>
	/// Clears the lock, then drops each queued listener and empties the queue.
	/// </summary>
	void EndNotify() {
		mLockNotify = false;
		if(mPendingDelList.Count > 0) {
			for(var i = 0; i < mPendingDelList.Count; i ++)
				if(mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);
			mPendingDelList.Clear();
		}
	}
	// Page Status
	public void SetSelectedPage(int pageId) {
		mSelectedPage = pageId;
	}
	public int GetSelectedPage() {
		return mSelectedPage;
	}
	// Perperty Setting
	public void SetIsAgree(bool isAgree, bool doSave) {
		// With doSave false the change stays in memory only, and the next run loads the old value.
		mIsAgree = isAgree;

		if(doSave) {
			PlayerSettingsManager.Instance().SetBoolean(IS_AGREE_AGREEMENT, isAgree);
			Save();
		}
	}
	public bool GetIsAgree() {
		return mIsAgree;
	}

	public void SetIsFirstInGame(bool isFirstInGame, bool doSave) {
		mIsFirstInGame = isFirstInGame;

		if(doSave) {
			PlayerSettingsManager.Instance().SetBoolean(IS_FIRST_IN_GAME, isFirstInGame);
			Save();
		}
	}
	public bool GetIsFirstInGame() {
		return mIsFirstInGame;
	}

	/// <summary>
	/// Adds 250000 money and 5 of each prop, then marks the gift as given and saves.
	/// </summary>
	public void PresentInitGift() {
		WalletManager.Instance().MoneyAddition(250000);
		PropAddition((int)PropType.EPT_SkyFly, 5);
		PropAddition((int)PropType.EPT_Acc, 5);
		PropAddition((int)PropType.EPT_Magnet, 5);
		PropAddition((int)PropType.EPT_Shield, 5);
		
		mIsPresentInitGift = true;
		PlayerSettingsManager.Instance().SetBoolean(IS_PRESENT_INIT_GIFT, mIsPresentInitGift);
		Save();
	}

	public bool IsPresentInitGift() {
		return mIsPresentInitGift;
	}
	// For Prop Status
	public int GetPropCount(int propId) {
		// A missing key or an empty value gives 0; Convert.ToInt32 throws on a non-numeric string.
		if(!mPropDict.ContainsKey(propId.ToString())) {
			return 0;
		}
		else
			return !string.IsNullOrEmpty(mPropDict[propId.ToString()]) ? Convert.ToInt32(mPropDict[propId.ToString()]) : 0;
	}
	/// <summary>
	/// A negative num consumes props and a positive num adds them. The result is clamped to
	/// 0..MAX_PROP, stored, saved and sent to listeners, and true is always returned.
	/// </summary>
	public bool PropAddition(int propId, int num) {
		// Free Props
		if(num < 0)	{
			// The character and pet free-prop ratios are summed, so the two bonuses stack.
			float freeRatio = 0;

			// tuo ke
			freeRatio += CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_FreeProp);
			// chong wu
			freeRatio += PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_FreeProp);

			// freeRatio is scaled by 1000000 for HitTarget (0.05 gives 50000); on a hit num
			// becomes 0 and nothing is consumed.
			num = ChanceEx.HitTarget((int)(freeRatio * 1000000)) ? 0 : num;

			// The use counter still rises on a free use; ids outside 1..4 are not counted.
			switch(propId)	{
			case 1:
				mItemUseCount[0] += 1;
				PlayerSettingsManager.Instance().SetUInt(StringEx.ComposeString(ITEM_USE_COUNT, EPropertyType.PropAcc.ToString()), mItemUseCount[0]);
				break;
			case 2:
				mItemUseCount[1] += 1;
				PlayerSettingsManager.Instance().SetUInt(StringEx.ComposeString(ITEM_USE_COUNT, EPropertyType.PropAttack.ToString()), mItemUseCount[1]);
				break;
			case 3:
				mItemUseCount[2] += 1;
				PlayerSettingsManager.Instance().SetUInt(StringEx.ComposeString(ITEM_USE_COUNT, EPropertyType.PropShadow.ToString()), mItemUseCount[2]);
				break;
			case 4:
				mItemUseCount[3] += 1;
				PlayerSettingsManager.Instance().SetUInt(StringEx.ComposeString(ITEM_USE_COUNT, EPropertyType.PropShield.ToString()), mItemUseCount[3]);
				break;
			default:
				break;
			}
		}
		// Example: 95 plus 10 gives 105, which is cut to 99; 3 minus 5 gives -2, which becomes 0.
		var propCount = GetPropCount(propId);
		var finalCount = propCount + num;
		if(0 > finalCount) finalCount = 0;
		if(MAX_PROP < finalCount)	finalCount = MAX_PROP;
		finalCount = finalCount <= 0 ? 0 : finalCount;

		// Ids absent from the map get a new entry rather than throwing.
		if(mPropDict.ContainsKey(propId.ToString()))
			mPropDict[propId.ToString()] = finalCount.ToString();
		else
			mPropDict.Add(propId.ToString(), finalCount.ToString());

		// The whole map is rewritten and saved on every change.
		PlayerSettingsManager.Instance().SetDictionary(USER_PROP_COUNT, mPropDict);
		Save();

		BeginNotify();
		for(var i = 0; i < mNotifyList.Count; i ++)
			mNotifyList[i].OnChangeProperty(propId, finalCount);
		EndNotify();
		return true;
	}

	/// <summary>
	/// Read by InGamePurchaseResult; 0 means no automatic purchase is pending.
	/// </summary>
	public void SetAutoBuyProp(int propType) {
		mAutoBuyProp = propType;
	}

	/// <summary>
	/// Prop types not listed give an empty name.
	/// </summary>
	public string GetPropName(int propId) {
		switch((PropType)propId) {	
			case PropType.EPT_SkyFly:
				return GameMessageManager.Instance().GetString(1011);
			case PropType.EPT_Acc:
				return GameMessageManager.Instance().GetString(1012);
			case PropType.EPT_Magnet:
				return GameMessageManager.Instance().GetString(1013);
			case PropType.EPT_Shield:
				return GameMessageManager.Instance().GetString(1014);
			default:
				return string.Empty;
		}
	}

	public bool GetIsOnceBuyItem() {
		return mIsOnceBuyItem;
	}

	/// <summary>
	/// Counters pair crosswise by name: SkyFly bumps the Acc counter, Acc bumps Attack, Magnet
	/// bumps Shadow and Shield bumps Shield. Other ids change no counter but still add props.
	/// </summary>
	public bool BuyItem(int propId, int num) {
		switch((PropType)propId) {	
			case PropType.EPT_SkyFly:
				PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropAcc.ToString(), ++mAccBuyCount);
				break;
			case PropType.EPT_Acc:
				PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropAttack.ToString(), ++mAttackBuyCount);
				break;
			case PropType.EPT_Magnet:
				PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropShadow.ToString(), ++mShadowBuyCount);
				break;
			case PropType.EPT_Shield:
				PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropShield.ToString(), ++mShieldBuyCount);
				break;
			default:
				break;
		}

		// 玩家第一次购买道具
		if(!mIsOnceBuyItem) {
			// Saved only on the first purchase; later calls skip the write.
			mIsOnceBuyItem = true;
			PlayerSettingsManager.Instance().SetBoolean(IS_ONCE_BUY_ITEM, mIsOnceBuyItem);
			Save();
		}

		// Task progress gets the full num even if PropAddition later clamps the count.
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Buy, propId, (uint)num);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Buy, (int)ETaskID.ETASKID_UseOrBuyTenItems, (uint)num);

		// A positive num skips the free-use roll, so this only adds and clamps.
		return PropAddition(propId, num);
	}

	/// <summary>
	/// With an automatic prop pending, this spends gems, adds BUY_PROP_COUNT of it, shows a toast,
	/// clears both pending ids and resumes; it returns false either way.
	/// </summary>
	public bool InGamePurchaseResult() {
		if(mAutoBuyProp != 0) {
			var propName = GetPropName(mAutoBuyProp);
			
			WalletManager.Instance().GemAddition(- (int)GemNumber.GEMNUMBER_BUYPROP);
			BuyItem(mAutoBuyProp, BUY_PROP_COUNT);

			mAutoBuyProp = 0;

			var toastText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1015),
				BUY_PROP_COUNT, propName);
			
			SystemCaller.Instance().CreateToast(toastText, 3);

			SetToBuyItem(0);
			Singleton<PauseManager>.Instance().Resume();
		}
		return false;
	}

	public void OrderItemBag(bool confirm) {
		mOrderBagConfirm = confirm;
		PurchaseManager.Instance().OrderItem(20002);
	}

	/// <summary>
	/// Propose an in-game gem purchase. Play is paused only while a mode is running and IsCanBack
	/// allows it. The prop is stored in mToBuyItem for GotoBuyPropInGame and the cancel callback.
	/// </summary>
	public void PopBuyPropInGame(int propType) {
		if (propType == 0) return;

		if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying
			&& Singleton<GameCtrlManager>.Instance().IsCanBack()) {
			Singleton<PauseManager>.Instance().Pause();
		}

		SetToBuyItem(propType);

		// When the item bag reminder fires, the method returns here, with the pause and pending
		// prop still in place.
		if (Instance().IsRemindItemBag() && Instance().IsItemBag() 
			&& Instance().GetIsOnceBuyItem() && Instance().RemindItemBag()) {
			return;
		}

		int price = (int)GemNumber.GEMNUMBER_BUYPROP;
		var propName = Instance().GetPropName(propType);

		var priceText = string.Empty;
		var priceValue = string.Empty;
		var msg = new CallSysDialog();

		msg.mObject = propType;

		var isModal = false;
		var uitBuyItem = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof (UipBuyItems));
		// Example: holding 90, adding 10 gives 100, which is over 99, so only a toast appears.
		if(Instance().GetPropCount(propType) + BUY_PROP_COUNT > MAX_PROP) {
			SystemCaller.Instance().CreateToast("您已经拥有太多【" + propName + "】道具，无法继续购买，请购买其他道具", 2, 3000);
		} else {
			// With enough gems the confirm dialog goes to GotoBuyPropInGame; otherwise an offer to
			// buy gems is shown.
			if(WalletManager.Instance().GetCurrentGem() >= price) {
				msg.mTitle = GameMessageManager.Instance().GetString(1089);
				msg.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1148), BUY_PROP_COUNT, propName, price, WalletManager.Instance().GetCurrentGem(), priceText);
				msg.mOKText = GameMessageManager.Instance().GetString(1091);
				msg.mCancelText = GameMessageManager.Instance().GetString(1066);
				msg.mOKCallBack = GotoBuyPropInGame;
				msg.mCancelCallBack = OnPauseGameCancelBuyInGame;

				if(uitBuyItem && !uitBuyItem.IsVisible()) uitBuyItem.CreateWindow(msg, isModal, 0);
			} else {
				// If no gem purchase unit is found, nothing is shown and the game stays paused.
				var gnUnit = PurchaseManager.Instance().GetIAPUnit((int)EIAPID.EIAPID_cb_buyDiamond);

				if (null == gnUnit) return;

				msg.mTitle = GameMessageManager.Instance().GetString(1149);
				msg.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1150), price, priceValue);
				msg.mOKText = GameMessageManager.Instance().GetString(1115);
				msg.mCancelText = GameMessageManager.Instance().GetString(1066);
				msg.mExText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1147), gnUnit.mValue, gnUnit.mDesc);
				msg.mExOperatorType = EIAPAction.PurchaseGem_Meal_B;
				msg.mOKCallBack = GotoPurchaseInGame;
				msg.mCancelCallBack = OnPauseGameCancelBuyInGame;

				isModal = false;
				if(uitBuyItem && !uitBuyItem.IsVisible()) uitBuyItem.CreateWindow(msg, isModal, 0);
			}
		}
	}

	/// <summary>
	/// Returns false for prop type 0, an unknown type, an item bag reminder or too little money.
	/// Returns true after a buy or the too-many toast.
	/// </summary>
	public bool PopBuyProp(int propType) {
		if(propType == 0) return false;

		if(Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying 
			&& Singleton<GameCtrlManager>.Instance().IsCanBack()) {
			Singleton<PauseManager>.Instance().Pause();
		}

		SetToBuyItem(propType);

		if(Instance().IsRemindItemBag() && Instance().IsItemBag() 
			&& Instance().GetIsOnceBuyItem() && Instance().RemindItemBag()) {
			return false;
		}

		var price = 0;
		var propName = Instance().GetPropName(propType);

		// Every listed prop costs 20000 per unit; unknown types return before any price is used.
		switch((PropType)propType) {
		case PropType.EPT_SkyFly:
			price = 20000;
			break;
		case PropType.EPT_Acc:
			price = 20000;
			break;
		case PropType.EPT_Magnet:
			price = 20000;
			break;
		case PropType.EPT_Shield:
			price = 20000;
			break;
		default:
			return false;
		}

		var priceText = string.Empty;
		var priceValue = string.Empty;
		// Example: 20000 times 10 gives 200000, cut to 160000 when CanFristPurchase is false. The
		// full price brings extra texts that are not used afterwards.
		if(!WalletManager.Instance().CanFristPurchase()) {
			price = Mathf.RoundToInt(price * BUY_PROP_COUNT * 0.8f);	
		} else {
			price = price * BUY_PROP_COUNT; 
			priceText = GameMessageManager.Instance().GetString(1086);
			priceValue = GameMessageManager.Instance().GetString(1087);
		}

		var msg = new CallSysDialog();
		msg.mObject = (object)propType;

		var isModal = false;
		var uitBuyItem = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof (UipBuyItems));
		if(Instance().GetPropCount(propType) + BUY_PROP_COUNT > MAX_PROP) {
			SystemCaller.Instance().CreateToast("【" + propName + "】はこれ以上購入することができません。", 2, 3000);
			return true;
		} else {

			// This price is only the affordability check; GotoBuyProp works out its own charge.
			if(WalletManager.Instance().GetCurrMoney() >= price) {
				GotoBuyProp((object)propType);
			} else {
				// Not enough money: hands the full price to TryExchangeGold and buys nothing.
				WalletManager.Instance().TryExchangeGold(price);
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// The argument is ignored; the prop comes from mToBuyItem set by PopBuyPropInGame.
	/// </summary>
	bool GotoBuyPropInGame(System.Object obj) {
		// Gems are taken before the prop is added, then play resumes and the pending id is
		// cleared.
		var propType = GetToBuyItem();
		var propName = Instance().GetPropName(propType);

		WalletManager.Instance().GemAddition(- (int)GemNumber.GEMNUMBER_BUYPROP);
		Instance().BuyItem(propType, BUY_PROP_COUNT);

		SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(1095),
			BUY_PROP_COUNT, propName));

		// 继续游戏
		Singleton<PauseManager>.Instance().Resume();
		SetToBuyItem(0);
		return true;
	}
	/// <summary>
	/// The prop comes from obj rather than mToBuyItem; unknown types return false before any
	/// charge.
	/// </summary>
	bool GotoBuyProp(System.Object obj) {
		var propType = Convert.ToInt32(obj);
		var price = 0;
		var propName = GetPropName(propType);

		switch((PropType)propType) {
		case PropType.EPT_SkyFly:
			price = 20000;
			break;
		case PropType.EPT_Acc:
			price = 20000;
			break;
		case PropType.EPT_Magnet:
			price = 20000;
			break;
		case PropType.EPT_Shield:
			price = 20000;
			break;
		default:
			return false;
		}

		// The result is added to the wallet as is, so its sign decides whether money goes down.
		int actualValue = PrivilegeManager.Instance().CalculatePropPayment(propType, price, BUY_PROP_COUNT);

		WalletManager.Instance().MoneyAddition(actualValue);
		Instance().BuyItem(propType, BUY_PROP_COUNT);

		SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(1095),
			BUY_PROP_COUNT, propName));

		// 继续游戏
		if(Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.NotPlaying) {
			// Resume is called here only when no game mode is running.
			Singleton<PauseManager>.Instance().Resume();
		}

		SetToBuyItem(0);
		return true;
	}

	/// <summary>
	/// Starts a gem purchase and leaves the game paused and the pending prop set.
	/// </summary>
	bool GotoPurchaseInGame(System.Object obj) {
		WalletManager.Instance().PurchaseGem();
		return true;
	}

	/// <summary>
	/// The cancel path for in-game dialogs: resumes play and clears the pending prop.
	/// </summary>
	bool OnPauseGameCancelBuyInGame(System.Object obj) {
		Singleton<PauseManager>.Instance().Resume();
		SetToBuyItem(0);
		return true;
	}

	bool GotoPurchase(System.Object obj) {
		return true;
	}

	/// <summary>
	/// Resumes play but, unlike the in-game cancel, keeps mToBuyItem.
	/// </summary>
	bool OnPauseGameCancelBuy(System.Object obj) {
		Singleton<PauseManager>.Instance().Resume();
		return true;
	}

	public void SetToBuyItem(int id) {
		mToBuyItem = id;
	}

	public int GetToBuyItem() {
		return mToBuyItem;
	}

	/// <summary>
	/// Every Save here goes through PlayerSettingsManager.Save, after the Set calls before it.
	/// </summary>
	void Save() {
		PlayerSettingsManager.Instance().Save();
	}
}
