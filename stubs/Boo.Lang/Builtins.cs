namespace Boo.Lang
{
    public class Builtins
    {
    }
}
