/*
 * Keeps one full-screen Image fader alive across scene loads and offers two ways to fade. The
 * coroutine variants tween the Image alpha through Fade.use.Alpha over half a second. They first
 * force the Image active and set its starting alpha, so the tween never starts from a leftover
 * value, and the fade-out variants hide the Image when done. The tweener variants drive iTween
 * camera fades and send completion to onFadedIn or onFadedOut on this object, which can pass it on
 * to a method the caller names.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Persists across scene loads; only the first instance registers itself as the shared fader, later
/// ones log and are destroyed.
/// </summary>
[System.Serializable]
public class NewBlackFader : MonoBehaviour {
	[System.NonSerialized]
	public static NewBlackFader instance;
	public Image guiTex;

	/// <summary>
	/// DontDestroyOnLoad runs before the duplicate check, but a duplicate is destroyed right after,
	/// so only the first instance survives; its Image starts hidden.
	/// </summary>
	public virtual void Awake () {
		DontDestroyOnLoad(gameObject);
		if(instance) {
			print ("Only one instance of the BlackFader script in a scene is allowed");
			Destroy(gameObject);
		} else {
			instance = this;
			guiTex.active = false;
		}
	}

	public virtual IEnumerator fadeIn () {
		guiTex.active = true;
		var alpha = 0;
		var color = guiTex.color;
		color.a=alpha;
		guiTex.color=color;
		yield return StartCoroutine( Fade.use.Alpha(guiTex, 0, 1, 0.5f, EaseType.In) );
	}

	/// <summary>
	/// With instant true the Image becomes fully opaque at once and the coroutine ends without
	/// waiting; otherwise it behaves like the parameterless fadeIn.
	/// </summary>
	public virtual IEnumerator fadeIn (bool instant) {
		guiTex.active = true;
		if(instant) {
			var alpha = 1.0f;
			var color = guiTex.color;
			color.a=alpha;
			guiTex.color=color;
		} else {
			var alpha = 0;
			var color = guiTex.color;
			color.a=alpha;
			guiTex.color=color;
			yield return StartCoroutine( Fade.use.Alpha(guiTex, 0, 1, 0.5f, EaseType.In) );
		}
	}

	public virtual IEnumerator fadeOut () {
		guiTex.active = true;
		var alpha = 1.0f;
		var color = guiTex.color;
		color.a=alpha;
		guiTex.color=color;
		yield return StartCoroutine( Fade.use.Alpha(guiTex, 1, 0, 0.5f, EaseType.Out) );
		guiTex.active = false;
	}

	/// <summary>
	/// With instant true nothing is tweened and the Image is only hidden.
	/// </summary>
	public virtual IEnumerator fadeOut (bool instant) {
		if(!instant) {
			guiTex.active = true;
			var alpha = 1.0f;
			var color = guiTex.color;
			color.a=alpha;
			guiTex.color=color;
			yield return StartCoroutine( Fade.use.Alpha(guiTex, 1, 0, 0.5f, EaseType.Out) );
		}
		guiTex.active = false;
	}

	public virtual void fadeOutTweener (float speed) {
		// The empty oncompleteparams table means onFadedOut finds neither key, so no callback is
		// forwarded.
		Hashtable fadeOutParams = new Hashtable {
			{"amount",0},
			{"time",speed},
			{"easetype","linear"},
			{"oncomplete","onFadedOut"},
			{"oncompleteparams",new Hashtable {}},
			{"oncompletetarget",transform.gameObject}
		};
		iTween.CameraFadeTo(fadeOutParams);
	}

	public virtual void fadeOutTweener (float speed, string onCompleteFunction, GameObject onCompleteTarget) {
		// The caller's method name and target travel inside oncompleteparams; no easetype is given
		// here, so iTween's default easing applies instead of linear.
		Hashtable fadeOutParams = new Hashtable {
			{"amount",0},
			{"time",speed},
			{"oncomplete","onFadedOut"},
			{"oncompleteparams", new Hashtable {
				{"onCompleteFunction", onCompleteFunction},
				{"onCompleteTarget", onCompleteTarget}
			}
			},
			{"oncompletetarget",transform.gameObject}
		};
		iTween.CameraFadeTo(fadeOutParams);
	}

	/// <summary>
	/// Forwards only when both keys are present; SendMessage passes no argument, and
	/// DontRequireReceiver keeps it quiet if the target lacks that method.
	/// </summary>
	private void onFadedOut (Hashtable _params) {
		if(_params.ContainsKey("onCompleteFunction") && _params.ContainsKey("onCompleteTarget"))
		{
			GameObject onCompleteTarget = (GameObject) _params["onCompleteTarget"];
			onCompleteTarget.SendMessage((string) _params["onCompleteFunction"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void fadeInTweener (float speed) {
		// CameraFadeAdd sets up iTween's camera fade overlay before it is tweened to amount 1.
		iTween.CameraFadeAdd();
		Hashtable fadeInParams = new Hashtable {
			{"amount",1},
			{"time",speed},
			{"easetype","linear"},
			{"oncomplete","onFadedIn"},
			{"oncompleteparams",new Hashtable {}},
			{"oncompletetarget",transform.gameObject}
		};
		iTween.CameraFadeTo(fadeInParams);
	}

	public virtual void fadeInTweener (float speed, string onCompleteFunction, GameObject onCompleteTarget) {
		iTween.CameraFadeAdd();
		Hashtable fadeInParams = new Hashtable {
			{"amount",1},
			{"time",speed},
			{"oncomplete","onFadedIn"},
			{"oncompleteparams", new Hashtable {
				{"onCompleteFunction", onCompleteFunction},
				{"onCompleteTarget", onCompleteTarget}
			}
			},
			{"oncompletetarget",transform.gameObject}
		};
		iTween.CameraFadeTo(fadeInParams);
	}

	/// <summary>
	/// Same forwarding rule as onFadedOut, used when the fade-in finishes.
	/// </summary>
	private void onFadedIn (Hashtable _params) {
		if(_params.ContainsKey("onCompleteFunction") && _params.ContainsKey("onCompleteTarget"))
		{
			GameObject onCompleteTarget = (GameObject) _params["onCompleteTarget"];
			onCompleteTarget.SendMessage((string) _params["onCompleteFunction"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main () {
	}
}
