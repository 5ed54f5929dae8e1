// Stand-in for Prime31's ResultLogger helper (global namespace as its callers use it): logs each object
// it is given as JSON.
using UnityEngine;

public static class ResultLogger
{
	public static void logObject(object result)
	{
		Debug.Log(P31RestKit.JsonText.Encode(result));
	}
}
