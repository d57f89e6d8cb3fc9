public class ObjectPreCreator
{
    public static void Clear() { }
}
