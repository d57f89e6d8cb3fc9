// Stand-in for the Boo.Lang runtime: only the namespace anchor for `using Boo;` / `using Boo.Lang;`.
namespace Boo.Lang
{
    /// <summary>
    /// Empty, unlike Boo's Builtins.
    /// </summary>
    public class Builtins
    {
    }
}
