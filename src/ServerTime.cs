using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Asks a time server for the current time, so that timed rewards follow a clock the player cannot
/// set. The server answers with the Unix time in seconds as plain text.
/// </summary>
[Serializable]
public class ServerTime : MonoBehaviour
{
	[NonSerialized]
	public static ServerTime instance;

	/// <summary>
	/// Address of the time server, set by the scene; empty means there is no server.
	/// </summary>
	public string timeServerUrl = "";

	public CONNECTION_STATE conState = CONNECTION_STATE.ConnectionFailed;

	/// <summary>
	/// Unix time in seconds, valid only while conState is Connected.
	/// </summary>
	public int serverTime;

	public virtual void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Always ends, also when the server cannot be reached, so the loader can go on to the menu.
	/// </summary>
	public virtual IEnumerator askForTime()
	{
		conState = CONNECTION_STATE.ConnectionFailed;
		if (String.IsNullOrEmpty(timeServerUrl))
			yield break;
		WWW www = new WWW(timeServerUrl);
		yield return www;
		long seconds;
		if (www.error == null && long.TryParse(www.text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out seconds)) {
			serverTime = (int)seconds;
			conState = CONNECTION_STATE.Connected;
		} else {
			print("ServerTime: time unknown " + www.error);
		}
	}
}
