// Stand-in for the OpenUDID library (OpenUDID) and the JavaVM helper its Android wrapper calls: the id is
// a fixed-format 40-hex-digit value made from SystemInfo.deviceUniqueIdentifier; opting out gives zeros.
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class OpenUDID
{
	public static bool optedOut;

	public static void Reset() => optedOut = false;

	public static string GetUDID() => value();
	public static void setOptOut(bool optOut) => optedOut = optOut;

	public static string value()
	{
		if (optedOut) return new string('0', 40);
		byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier));
		return System.Convert.ToHexString(hash).ToLowerInvariant();
	}
}

/// <summary>Attaching the thread to the Java VM: nothing to do off a device.</summary>
public static class JavaVM
{
	public static int AttachCurrentThread() => 0;
}
