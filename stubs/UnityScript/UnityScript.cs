// Stand-in for the UnityScript compiler's runtime helpers (UnityScript.Lang.Array, UnityRuntimeServices,
// UnityBuiltins, Extensions) that the converted scripts call. No registry serves them.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable, untyped array.</summary>
	[Serializable]
	public class Array : CollectionBase
	{
		public Array() { }
		public Array(params object[] items) { foreach (object o in items) List.Add(o); }
		public Array(IEnumerable items) { foreach (object o in items) List.Add(o); }

		public static implicit operator Array(System.Array a) => new Array((IEnumerable)a);
		/// <summary>Holds nulls like any other value (an unset slot is null).</summary>
		protected override void OnValidate(object value) { }

		public object this[int index] { get => List[index]; set { while (List.Count <= index) List.Add(null); List[index] = value; } }
		public int length { get => Count; set { while (Count > value) List.RemoveAt(Count - 1); while (Count < value) List.Add(null); } }
		public int Push(object value) { List.Add(value); return Count; }
		public string Join(string separator)
		{
			string[] parts = new string[Count];
			for (int i = 0; i < Count; i++) parts[i] = Convert.ToString(List[i], CultureInfo.InvariantCulture);
			return string.Join(separator, parts);
		}
		/// <summary>A typed array holding the same items.</summary>
		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, Count);
			for (int i = 0; i < Count; i++) result.SetValue(List[i], i);
			return result;
		}
		public override string ToString() => Join(",");
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator EmptyEnumerator => new object[0].GetEnumerator();

		/// <summary>An enumerator over anything iterable; a single value is iterated as itself.</summary>
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return EmptyEnumerator;
			if (obj is IEnumerator e) return e;
			if (obj is IEnumerable en) return en.GetEnumerator();
			return new[] { obj }.GetEnumerator();
		}

		/// <summary>Writes a changed loop variable back into the collection; the XML nodes and the
		/// entries the scripts walk are reference values, so there is nothing to write back.</summary>
		public static void Update(IEnumerator e, object newValue) { }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
		public static int parseInt(float value) => (int)value;
		public static float parseFloat(string value) => float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) => a.Length;
	}
}
