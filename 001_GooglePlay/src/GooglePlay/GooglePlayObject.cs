public class GooglePlayObject
{
    public bool pIsInit;
    public void Purchase(string sku, string payload) { }
}
