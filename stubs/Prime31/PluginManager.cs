// Stand-in for the common side of Prime31's plug-in managers: the native side answers later, so the
// stand-ins queue their event raises and one hidden manager object (kept across loads) runs them in
// its Update on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public abstract class PluginManager<T> : MonoBehaviour where T : PluginManager<T>
	{
		static T instance;
		static readonly List<Action> pending = new List<Action>();

		/// <summary>Queues an event raise for the next frame, making the manager object again if the world was reset.</summary>
		internal static void Later(Action raise)
		{
			if (instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				instance = go.AddComponent<T>();
			}
			pending.Add(raise);
		}

		internal static void ClearPending() => pending.Clear();

		void Update()
		{
			Action[] due = pending.ToArray();
			pending.Clear();
			foreach (Action raise in due) raise();
		}
	}
}
