public class ActionManager3D
{
    private static ActionManager3D mInstance = null;
    public static ActionManager3D Instance()
    {
        if (mInstance == null) mInstance = new ActionManager3D();
        return mInstance;
    }
    public void Initialize() { }
    public void Update(float deltaTime) { }
}
