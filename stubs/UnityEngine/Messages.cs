// Part of the engine stand-in: calls a script method by name, whatever its access level, as the
// engine's messages do; a method that returns IEnumerator runs as a coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Candidates(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
						&& !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}

		static MethodInfo Pick(Type type, string name, object value, bool hasValue)
		{
			MethodInfo zero = null, one = null;
			foreach (MethodInfo m in Candidates(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { zero ??= m; continue; }
				Type pt = ps[0].ParameterType;
				bool fits = value == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(value);
				if (fits && (one == null || !hasValue)) one ??= m;
			}
			if (hasValue && one != null) return one;
			return zero ?? one;
		}

		static object Invoke(Component c, MethodInfo m, object value)
		{
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value ?? Default(m.GetParameters()[0].ParameterType) };
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		static object Default(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;

		/// <summary>Calls a message on one component and runs an IEnumerator result as a coroutine.</summary>
		internal static bool Call(Component c, string name, object value, bool hasValue)
		{
			MethodInfo m;
			if (!(c is MonoBehaviour mb) || c.destroyed || (m = Pick(c.GetType(), name, value, hasValue)) == null) return false;
			object result = Invoke(c, m, value);
			if (result is IEnumerator e && mb.go != null && mb.go.activeInHierarchy) World.StartCoroutine(mb, e);
			return true;
		}

		internal static bool Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			if (go != null && !go.destroyed && go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					any |= Call(c, name, value, hasValue);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}
	}
}
