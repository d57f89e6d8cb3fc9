public class UnityRenderer
{
    public void DoRender() { }
}
