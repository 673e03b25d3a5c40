// Stand-in for the UnityScript and Boo runtimes: the late-bound helpers that code compiled from UnityScript calls.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang
{
	public class Array { }

	public static class Extensions
	{
		public static int get_length(System.Array array) { return array.Length; }
	}

	public static class UnityRuntimeServices
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public;

		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

		/// <summary>Writes a changed value type back into the collection; reference types need nothing.</summary>
		public static void Update(IEnumerator enumerator, object newValue) { }

		public static object GetProperty(object target, string name)
		{
			Type type = target.GetType();
			PropertyInfo property = type.GetProperty(name, Members);
			return property != null ? property.GetValue(target) : type.GetField(name, Members).GetValue(target);
		}

		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			MethodInfo method = target.GetType().GetMethods(Members).First(m => m.Name == name && m.GetParameters().Length == args.Length
				&& m.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
			return method.Invoke(target, args);
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}

		public static bool EqualityOperator(object lhs, object rhs) { return Equals(lhs, rhs); }

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (operatorName != "op_Subtraction") throw new NotSupportedException(operatorName);
			return (dynamic)lhs - (dynamic)rhs;
		}

		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}

// src/ imports this namespace and uses nothing from it; a namespace shows in a library only through a type.
namespace Boo.Lang.Runtime.DynamicDispatching
{
	static class Marker { }
}
