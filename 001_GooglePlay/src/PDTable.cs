namespace CGUnity
{
    public class PDTable
    {
    }
}
