public class PetManager
{
    private static PetManager mInstance = null;
    public static PetManager Instance()
    {
        if (mInstance == null) mInstance = new PetManager();
        return mInstance;
    }
    public void Initialize() { }
    public void Tick(float deltaTime) { }
    public bool IsOwnedPet(uint id) { return default; }
    public void UnlockPet(uint id) { }
    public uint GetCurPetID() { return default; }
    public float GetCurPetSkillRatio(ESkillType type) { return default; }
}
