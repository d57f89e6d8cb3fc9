namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}
