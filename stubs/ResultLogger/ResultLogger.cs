// Stand-in for Prime31's ResultLogger helper (global namespace as its callers use it): records each
// object it is asked to log and logs it as JSON.
using System.Collections.Generic;
using UnityEngine;

public static class ResultLogger
{
	public static readonly List<object> logged = new List<object>();

	public static void Reset() => logged.Clear();

	public static void logObject(object result)
	{
		logged.Add(result);
		Debug.Log(P31RestKit.JsonText.Encode(result));
	}
}
