public class UITextEdge
{
    public bool IsUseEdge() { return default; }
}
