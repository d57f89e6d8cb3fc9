public class MonthCardManager : Singleton<MonthCardManager>
{
    public bool buyMounthCard() { return default; }
}
