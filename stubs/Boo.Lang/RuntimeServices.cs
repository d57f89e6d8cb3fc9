using System;

namespace Boo.Lang.Runtime
{
    public class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) { return default; }
        public static bool EqualityOperator(object lhs, object rhs) { return default; }
        public static bool ToBool(object value) { return default; }
        public static object Coerce(object value, Type toType) { return default; }
    }
}
