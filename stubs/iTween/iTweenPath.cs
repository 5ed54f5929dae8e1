// Stand-in for iTween's path component (iTweenPath): a named list of points that a scene object holds;
// iTweenPath.GetPath(name) gives the points of the enabled path with that name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];

	static readonly List<iTweenPath> paths = new List<iTweenPath>();

	void OnEnable()
	{
		if (!paths.Contains(this)) paths.Add(this);
	}

	void OnDisable() => paths.Remove(this);

	/// <summary>A copy of the named path's points (the name matched without regard to case), or null.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		paths.RemoveAll(p => p == null);
		foreach (iTweenPath p in paths)
			if (p.isActiveAndEnabled && string.Equals(p.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase))
				return (Vector3[])p.nodes.Clone();
		return null;
	}
}
