/*
 * Records its scene as the last scene and times the visit in analytics from Start until the object
 * is destroyed.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
[Serializable]
public class SaveCurrentScene : MonoBehaviour
{
	public ScenesList currentScene;
	private string scene;
	
	public SaveCurrentScene()
	{
	}

	public void Start()
	{
		scene = Scenes.getScene(currentScene);

		Configuration.lastScene(scene);

		var dic = new Dictionary<string, string>();
		dic["Scene"] = scene;
		
		// Passing true makes the event timed; OnDestroy closes it with endTimedEvent.
		FlurryAnalytics.logEvent(FlurryEvents.SCENE_BEGIN, dic, true);
	}

	public void OnDestroy()
	{
		FlurryAnalytics.endTimedEvent(FlurryEvents.SCENE_BEGIN);
	}

}
