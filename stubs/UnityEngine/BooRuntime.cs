// Stand-in for the Boo compiler runtime (Boo.Lang / Boo.Lang.Runtime) that Unity's Boo and UnityScript scripts,
// decompiled to C#, call: string concatenation, loose equality, unboxing, coercion and late-bound property sets.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
        public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
        public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

        static bool IsNumber(object o)
        {
            return o is IConvertible && !(o is string) && !(o is char) && !(o is bool) && !(o is DateTime) && !(o is DBNull);
        }

        /// <summary>Boo's `==` on untyped values: same reference, null (a destroyed engine object counts as null),
        /// numbers of any boxed type by value, otherwise Equals.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if ((lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object))
                return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
            if (lhs == null || rhs == null) return false;
            if (IsNumber(lhs) && IsNumber(rhs))
            {
                if (lhs is decimal || rhs is decimal) return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            }
            return lhs.Equals(rhs);
        }

        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (toType == typeof(string)) return value.ToString();
            if (value is IConvertible && (toType.IsPrimitive || toType == typeof(decimal))) return Convert.ChangeType(value, toType);
            foreach (MethodInfo m in toType.GetMethods(BindingFlags.Public | BindingFlags.Static))
                if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType
                    && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    return m.Invoke(null, new[] { value });
            throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
        }

        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        /// <summary>Sets a field or property by name, the value coerced to its type (ints into float fields).</summary>
        public static object SetProperty(object target, string name, object value)
        {
            Type t = target.GetType();
            PropertyInfo p = t.GetProperty(name, Members);
            if (p != null && p.CanWrite) { p.SetValue(target, Coerce(value, p.PropertyType)); return value; }
            FieldInfo f = t.GetField(name, Members);
            if (f == null) throw new MissingMemberException(t.FullName, name);
            f.SetValue(target, Coerce(value, f.FieldType));
            return value;
        }
    }
}
