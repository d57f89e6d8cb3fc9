// Stand-in for the Boo.Lang runtime: the RuntimeServices operations that compiled UnityScript calls.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public class RuntimeServices
    {
        // String concatenation; a null side counts as empty.
        public static string op_Addition(string lhs, string rhs)
        {
            return string.Concat(lhs, rhs);
        }

        // Boo's ==: null only equals null, numbers compare by value whatever their types, else Equals.
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs))
                return true;
            if (lhs == null || rhs == null)
                return false;
            if (IsNumber(lhs) && IsNumber(rhs))
            {
                if (lhs is decimal || rhs is decimal)
                    return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            }
            return lhs.Equals(rhs);
        }

        // Truth of an object as Boo: null false, a bool itself, a number non-zero, a string non-empty,
        // an object with an implicit bool conversion (a Unity object) by it, anything else true.
        public static bool ToBool(object value)
        {
            if (value == null)
                return false;
            if (value is bool)
                return (bool)value;
            if (IsNumber(value))
                return Convert.ToDouble(value) != 0.0;
            string s = value as string;
            if (s != null)
                return s.Length > 0;
            MethodInfo op = FindImplicitBool(value.GetType());
            if (op != null)
                return (bool)op.Invoke(null, new object[] { value });
            return true;
        }

        // Converts a value to the type: itself when it already is one, enums from their number or
        // name, numbers/strings through Convert, else a cast (InvalidCastException when none fits).
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
                return value;
            if (toType.IsEnum)
            {
                string name = value as string;
                return name != null ? Enum.Parse(toType, name) : Enum.ToObject(toType, Convert.ChangeType(value, Enum.GetUnderlyingType(toType), CultureInfo.InvariantCulture));
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
                return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
            // Conversion operators are never tried here. Boo's Coerce also tries op_Implicit and
            // op_Explicit before it fails.
            throw new InvalidCastException("Cannot coerce " + value.GetType().FullName + " to " + toType.FullName);
        }

        private static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return !value.GetType().IsEnum;
                default:
                    return false;
            }
        }

        private static MethodInfo FindImplicitBool(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == "op_Implicit" && m.ReturnType == typeof(bool) && m.GetParameters().Length == 1
                        && m.GetParameters()[0].ParameterType.IsAssignableFrom(type))
                        return m;
                }
            }
            return null;
        }
    }
}
