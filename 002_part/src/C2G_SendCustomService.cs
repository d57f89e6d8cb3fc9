public class C2G_SendCustomService
{
    public C2G_SendCustomService() { }
    public C2G_SendCustomService(string content) { }
}
