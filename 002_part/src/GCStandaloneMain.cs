public class GCStandaloneMain
{
    public void CheckAutoShowUI() { }
}
