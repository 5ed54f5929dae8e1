/*
 * Provides screen fades in two styles: coroutines that tween a full-screen GUITexture's alpha over
 * half a second, and iTween camera fades that can report back by message. The object survives
 * scene loads and keeps one shared instance, and later copies destroy themselves. The texture is
 * enabled only while a fade needs it: fadeIn leaves it showing fully opaque, and fadeOut hides it
 * at the end. The IEnumerator methods only run when started as coroutines. The tweener overloads
 * that take a callback pass the target and method name through iTween's completion parameters, and
 * onFadedOut or onFadedIn forwards the message.
 */
using System.Collections;
using Boo.Lang;

using UnityEngine;

[System.Serializable]
public class BlackFader : MonoBehaviour
{

	[System.NonSerialized]
	public static BlackFader instance;
	
	public GUITexture guiTex;
 
	public virtual void Awake ()
	{
		// This is called before the duplicate check, so a duplicate is marked as well but is then
		// destroyed at once.
		DontDestroyOnLoad(gameObject);
		
		if ( instance )
		{
			print("Only one instance of the BlackFader script in a scene is allowed");
			Destroy(gameObject);
			return;
		}
		instance = this;
		// Starts hidden so nothing covers the screen until a fade is requested.
		guiTex.enabled = false;
	}
 
	public virtual IEnumerator fadeIn ()
	{
		guiTex.enabled = true;
		
		Color col = guiTex.color;
		col.a = 0;
		guiTex.color = col;

		yield return StartCoroutine(Fade.use.Alpha(guiTex, 0, 1, 0.5f, EaseType.In));
	}
	
	public virtual IEnumerator fadeIn ( bool instant )
	{
		guiTex.enabled = true;

		Color col = guiTex.color;
		if( instant )
		{
			col.a = 1f;
			guiTex.color = col;
			// The instant path ends at full opacity without waiting a frame.
			yield break;
		}
		
		col.a = 0;
		guiTex.color = col;
		
		yield return StartCoroutine(Fade.use.Alpha(guiTex, 0, 1, 0.5f, EaseType.In));
	}
 
	public virtual IEnumerator fadeOut ()
	{
		guiTex.enabled = true;
		
		Color col = guiTex.color;
		col.a = 1f;
		guiTex.color = col;
		
		yield return StartCoroutine(Fade.use.Alpha(guiTex, 1, 0, 0.5f, EaseType.Out));
		
		guiTex.enabled = false;
	}
 
	public virtual IEnumerator fadeOut ( bool instant )
	{
		if( !instant )
		{
			guiTex.enabled = true;
			
			Color col = guiTex.color;
			col.a = 1f;
			guiTex.color = col;
			
			yield return StartCoroutine(Fade.use.Alpha(guiTex, 1, 0, 0.5f, EaseType.Out));
		}
		// With instant set, the texture is hidden at once whatever its alpha.
		guiTex.enabled = false;
	}
 
	
	public virtual void fadeOutTweener ( float speed )
	{
		Hashtable iTweenArgs = new Boo.Lang.Hash();
		iTweenArgs.Add("amount", 0);
		iTweenArgs.Add("time", speed);
		iTweenArgs.Add("easetype", "linear");
		// These parameters are empty, so onFadedOut finds no callback keys and does nothing.
		iTweenArgs.Add("oncomplete", "onFadedOut");
		iTweenArgs.Add("oncompleteparams", new Boo.Lang.Hash());
		iTweenArgs.Add("oncompletetarget", transform.gameObject);
		
		// No overlay is added here, so this expects the one added by an earlier fadeInTweener
		// call.
		iTween.CameraFadeTo(iTweenArgs);
	}
	
	
	public virtual void fadeOutTweener ( float speed, string onCompleteFunction, GameObject onCompleteTarget )
	{
		Hashtable iTweenArgs = new Boo.Lang.Hash();
		iTweenArgs.Add("amount", 0);
		iTweenArgs.Add("time", speed);
		// This overload sets no easetype, so iTween's default easing applies.
		iTweenArgs.Add("oncomplete", "onFadedOut");
		
		Hashtable completeParams = new Boo.Lang.Hash();
		completeParams.Add("onCompleteFunction", onCompleteFunction);
		completeParams.Add("onCompleteTarget", onCompleteTarget);
		iTweenArgs.Add("oncompleteparams", completeParams);
		iTweenArgs.Add("oncompletetarget", transform.gameObject);
		
		
		
		iTween.CameraFadeTo(iTweenArgs);
	}
	
	
	private void onFadedOut ( Hashtable @params )
	{
		if(@params.ContainsKey("onCompleteFunction") && @params.ContainsKey("onCompleteTarget"))
		{
			GameObject onCompleteTarget = (GameObject)@params["onCompleteTarget"];
			
			// The message is sent with no argument, and a target that lacks the method is ignored.
			onCompleteTarget.SendMessage((string)@params["onCompleteFunction"],null,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void fadeInTweener ( float speed )
	{
		// Adds iTween's camera-fade overlay before tweening its amount up to 1.
		iTween.CameraFadeAdd();
		Hashtable iTweenArgs = new Boo.Lang.Hash();
		iTweenArgs.Add("amount", 1);
		iTweenArgs.Add("time", speed);
		iTweenArgs.Add("easetype", "linear");
		iTweenArgs.Add("oncomplete", "onFadedIn");
		iTweenArgs.Add("oncompleteparams", new Boo.Lang.Hash());
		iTweenArgs.Add("oncompletetarget", transform.gameObject);

		iTween.CameraFadeTo(iTweenArgs);
	}
	
	
	public virtual void fadeInTweener ( float speed, string onCompleteFunction, GameObject onCompleteTarget )
	{
		iTween.CameraFadeAdd();
		Hashtable iTweenArgs = new Boo.Lang.Hash();
		iTweenArgs.Add("amount", 1);
		iTweenArgs.Add("time", speed);
		iTweenArgs.Add("oncomplete", "onFadedIn");
		
		Hashtable completeParams = new Boo.Lang.Hash();
		completeParams.Add("onCompleteFunction", onCompleteFunction);
		completeParams.Add("onCompleteTarget", onCompleteTarget);
		iTweenArgs.Add("oncompleteparams", completeParams);
		iTweenArgs.Add("oncompletetarget", transform.gameObject);
		
		
		
		iTween.CameraFadeTo(iTweenArgs);
	}
	
	
	private void onFadedIn ( Hashtable @params )
	{
		if(@params.ContainsKey("onCompleteFunction") && @params.ContainsKey("onCompleteTarget"))
		{
			GameObject onCompleteTarget = (GameObject)@params["onCompleteTarget"];
			
			onCompleteTarget.SendMessage((string)@params["onCompleteFunction"],null,SendMessageOptions.DontRequireReceiver);
		}
	}

}
