// Stand-in for the UnityScript compiler runtime (UnityScript.Lang): late-bound calls, iteration helpers,
// the dynamic Array and the `.length` extension that decompiled UnityScript code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        /// <summary>An enumerator over nothing (what an empty UnityScript coroutine returns).</summary>
        public static IEnumerator EmptyEnumerator { get { return new object[0].GetEnumerator(); } }

        /// <summary>Late-bound method call; an IEnumerator result is started as a coroutine on the target
        /// MonoBehaviour, as UnityScript does.</summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            args = args ?? new object[0];
            MethodInfo method = null;
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                if (m.Name == name && m.GetParameters().Length == args.Length) { method = m; break; }
            if (method == null) throw new MissingMethodException(target.GetType().FullName, name);
            ParameterInfo[] ps = method.GetParameters();
            object[] call = new object[args.Length];
            for (int i = 0; i < args.Length; i++) call[i] = RuntimeServices.Coerce(args[i], ps[i].ParameterType);
            object result = method.Invoke(target, call);
            UnityEngine.MonoBehaviour mb = target as UnityEngine.MonoBehaviour;
            if (result is IEnumerator && mb != null && scriptBaseType != null && scriptBaseType.IsInstanceOfType(target))
                return mb.StartCoroutine((IEnumerator)result);
            return result;
        }

        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj == null) return EmptyEnumerator;
            if (obj is IEnumerator) return (IEnumerator)obj;
            if (obj is IEnumerable) return ((IEnumerable)obj).GetEnumerator();
            throw new ArgumentException("Cannot iterate over " + obj.GetType());
        }

        /// <summary>Writes a changed value-type loop variable back into its collection: nothing to do for us.</summary>
        public static void Update(IEnumerator e, object newValue) { }
    }

    /// <summary>UnityScript's dynamic Array.</summary>
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public Array() { }
        public Array(params object[] values) { if (values != null) items.AddRange(values); }

        public int length
        {
            get { return items.Count; }
            set
            {
                if (value < items.Count) items.RemoveRange(value, items.Count - value);
                while (items.Count < value) items.Add(null);
            }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { if (index >= items.Count) length = index + 1; items[index] = value; }
        }

        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) result.SetValue(RuntimeServices.Coerce(items[i], type), i);
            return result;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override string ToString() { return string.Join(",", items); }
    }

    public static class Extensions
    {
        public static int get_length(System.Array a) { return a.Length; }
    }
}
