// Stand-in for the UnityScript/Boo runtime helpers that the decompiled scripts call
// (Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang); no Boo package is served here.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>UnityScript's string +: the right side's ToString, so true gives "True" and an enum its name.</summary>
        public static string op_Addition(string lhs, object rhs) => lhs + rhs;
        public static object Coerce(object value, Type toType) => value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();
        /// <summary>Writes an element back after a loop body; the collections here are left as they are.</summary>
        public static void Update(IEnumerator e, object newValue) { }
    }

    public static class Extensions
    {
        public static int get_length(Array a) => a.Length;
    }
}
