/*
 * Wraps a Java OpenUDID manager through Unity's JNI bridge; the static constructor passes the
 * current activity to its sync call before either accessor runs, and off Android both accessors
 * skip Java, returning false or null.
 */
using UnityEngine;

public class OpenUdidAndroid
{
	public OpenUdidAndroid()
	{
	}


	private static AndroidJavaClass OpenUDID_manager;

	static OpenUdidAndroid () {
		if (Application.platform != RuntimePlatform.Android)
			return;

		// Attaches the running thread to the Java VM before the Java calls below.
		JavaVM.AttachCurrentThread();
		AndroidJavaClass wrapper = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject activity = wrapper.GetStatic<AndroidJavaObject>( "currentActivity" );
		OpenUDID_manager = new AndroidJavaClass( "org.OpenUDID.OpenUDID_manager" );
		OpenUDID_manager.CallStatic( "sync", activity );
	}
	
	public static bool isInitialized ()
	{
		if (Application.platform != RuntimePlatform.Android)
			return false;
		
		// Off Android the manager field stays null, so the platform check must come first.
		return OpenUDID_manager.CallStatic<bool>("isInitialized");
	}
	
	public static string getOpenUDID () {
		if (Application.platform != RuntimePlatform.Android)
			return null;

		return OpenUDID_manager.CallStatic<string>( "getOpenUDID" );
	}
}
