/*
 * Static helpers: a seconds counter from a fixed epoch, two in-place Fisher–Yates shuffles, and a
 * camera lookup by name.
 */
using UnityEngine;
using System;
using Boo.Lang;
using U = UnityEngine;
using UnityScript.Lang;
using System.Linq.Expressions;

[Serializable]
public class Utils : MonoBehaviour
{
    public static int getTimeStamp()
    {
        // The epoch sits at 08:00 UTC, so results run eight hours behind standard Unix seconds; at
        // 09:00 UTC on that day the method returns 3600.
        DateTime unixEpoch = new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);

        // The cast truncates fractional seconds.
        return (int)(DateTime.UtcNow - unixEpoch).TotalSeconds;
    }

    public static UnityScript.Lang.Array randomizeArray(UnityScript.Lang.Array arr)
    {
        // Shuffles in place and returns the same instance; the int overload of Range excludes its
        // upper bound, so r lies in 0..i.
        for (int i = (arr.length - 1); i > 0; i--)
        {
            int r = UnityEngine.Random.Range(0, i + 1);
            object tmp = arr[i];
            arr[i] = arr[r];
            arr[r] = tmp;
        }
        return arr;
    }

    public static object[] randomizeBuiltinArray(object[] arr, int seed)
    {
        // Seeding the shared generator makes the same seed and length give the same order, but
        // also resets the sequence every other Random caller sees.
        UnityEngine.Random.seed = seed;
        for (int i = (arr.Length - 1); i > 0; i--)
        {
            int r = UnityEngine.Random.Range(0, i + 1);
            object tmp = arr[i];
            arr[i] = arr[r];
            arr[r] = tmp;
        }
        return arr;
    }

    public static U.Camera getCamera(string name)
    {
        U.Camera camera = null;
        int length = UnityEngine.Camera.allCameras.Length;
        for (int i = 0; i < length; i++)
        {
            U.Camera cam = UnityEngine.Camera.allCameras[i];
            // Keeps scanning after a match, so when several cameras share the name the last one
            // listed wins; with no match, null is returned after the warning.
            if (cam.name == name)
            {
				camera = cam;
            }
        }
        if (camera == null)
        {
            UnityEngine.Debug.LogWarning("_-_-_ NO CAMERA _-_-_-_");
        }
		return camera;
    }
}
