using System;

/// <summary>
/// A control that shows a 3D scene of the player's car with its driver and pet. The models are the
/// renderer's matter: the box keeps which car, character, pet and animation it shows, and draws
/// nothing itself.
/// </summary>
[Serializable]
public class UiViewportBox : UiControl
{
	private int mCraftId;
	private int mCharacterId;
	private int mPetId;
	private bool mAnimPlaying;
	private ECharacterAnimType mAnimType;
	private bool mDestroyed;

	public void ShowCraft(int carId)
	{
		// After Destroy, the setters do nothing; after Release, they still work.
		if (mDestroyed) return;
		mCraftId = carId;
	}

	/// <summary>
	/// The driver sits in the car shown; 0 shows none.
	/// </summary>
	public void ShowCharacter(int characterId)
	{
		if (mDestroyed) return;
		mCharacterId = characterId;
	}

	/// <summary>
	/// The pet beside the car; 0 shows none.
	/// </summary>
	public void ShowPet(int petId)
	{
		if (mDestroyed) return;
		mPetId = petId;
	}

	public void PlayCharacterAnim(ECharacterAnimType type)
	{
		if (mDestroyed) return;
		// Nothing here clears the playing flag except Release and Destroy.
		mAnimType = type;
		mAnimPlaying = true;
	}

	/// <summary>
	/// Lets go of the models shown; the box can show others afterwards.
	/// </summary>
	public void Release()
	{
		mCraftId = 0;
		mCharacterId = 0;
		mPetId = 0;
		// The animation type is kept; only the playing flag is cleared.
		mAnimPlaying = false;
	}

	/// <summary>
	/// Releases the models and the view itself; nothing is shown after this.
	/// </summary>
	public void Destroy()
	{
		Release();
		// The ids are cleared first, so the getters return 0 from then on.
		mDestroyed = true;
	}

	public int GetCraftId()
	{
		return mCraftId;
	}

	public int GetCharacterId()
	{
		return mCharacterId;
	}

	public int GetPetId()
	{
		return mPetId;
	}

	/// <summary>
	/// True while the character plays an animation; its type through GetCharacterAnim.
	/// </summary>
	public bool IsCharacterAnimPlaying()
	{
		return mAnimPlaying;
	}

	public ECharacterAnimType GetCharacterAnim()
	{
		return mAnimType;
	}
}
