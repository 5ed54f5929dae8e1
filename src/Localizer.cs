/*
 * Loads one table of localised strings from an XML text asset chosen by device language, and
 * serves lookups from it through a static instance. loadLocalisationXML picks the asset. It uses
 * English in the editor or for any language not listed. loadLocalXml parses the asset, and
 * parseData fills localData from each properties/entry element before sending localisationLoaded
 * to this GameObject. getString reads that table through instance, so Awake and a load must both
 * have run before any lookup. An empty MobclixOperations component is also declared here.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Localizer : MonoBehaviour {
	[NonSerialized]
	public static Localizer instance;
	public TextAsset enXml;
	public TextAsset deXml;
	public TextAsset jpXml;
	public TextAsset ruXml;
	public TextAsset frXml;
	public TextAsset chXml;
	public TextAsset itXml;
	public TextAsset esXml;
	public TextAsset koXml;
	/// <summary>
	/// Replaced on every parse and null until the first parse, which getString reads without a
	/// check.
	/// </summary>
	private Dictionary<string,string> localData;
	public void Awake() {
		// A second Localizer only logs. The first one to wake stays as instance.
		if (instance) {
			print("Only one instance of the Localizer script in a scene is allowed");
		} else {
			instance = this;
		}
	}
	/// <summary>
	/// Placeholders are replaced by index, and non-string arguments are coerced. For example, "Hi
	/// {0}, level {1}" with ["Ann", 3] becomes "Hi Ann, level 3". An unknown key logs an error and
	/// returns null rather than throwing.
	/// </summary>
	public static string getString(string name, UnityScript.Lang.Array @params) {
		string local = null;
		instance.localData.TryGetValue(name, out local);
		if (local == null) {
			Debug.LogError("STRING DOESN'T EXIST: ( " + name + " ) FOR LANG - " + Application.systemLanguage);
			return null;
		}
		if (@params != null) {
			for (int i = 0; i < @params.length; i++) {
				object param = @params[i];
				if (!(param is string)) {
					param = Boo.Lang.Runtime.RuntimeServices.Coerce(param, typeof(string));
				}
				local = local.Replace("{" + i + "}", (string)param);
			}
		}
		// Newline characters are swapped for the platform's line separator.
		return local.Replace("\n", Environment.NewLine);
	}
	public static string getString(string name) {
		return Localizer.getString(name, null);
	}
	public IEnumerator loadLocalisationXML() {
		if (Application.isEditor) {
			loadLocalXml(enXml);
		} else {
			// The language comes from AndroidJavaUtils rather than Application.systemLanguage.
			SystemLanguage applicationSystemLanguage = AndroidJavaUtils.GetApplicationSystemLanguage();
			if (applicationSystemLanguage == SystemLanguage.English) {
				loadLocalXml(enXml);
			} else if(applicationSystemLanguage == SystemLanguage.German) {
				loadLocalXml(deXml);
			} else if(applicationSystemLanguage == SystemLanguage.French) {
				loadLocalXml(frXml);
			} else if(applicationSystemLanguage == SystemLanguage.Japanese) {
				loadLocalXml(jpXml);
			} else if(applicationSystemLanguage == SystemLanguage.Chinese) {
				loadLocalXml(chXml);
			} else if(applicationSystemLanguage == SystemLanguage.Korean) {
				loadLocalXml(koXml);
			} else if(applicationSystemLanguage == SystemLanguage.Italian) {
				loadLocalXml(itXml);
			} else if(applicationSystemLanguage == SystemLanguage.Spanish) {
				loadLocalXml(esXml);
			} else if(applicationSystemLanguage == SystemLanguage.Russian) {
				loadLocalXml(ruXml);
			} else {
				loadLocalXml(enXml);
			}
		}
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	private void loadLocalXml(TextAsset xmlData) {
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(xmlData.text);
		parseData(xmlDocument);
	}
	private void parseData(XmlDocument xmlDoc) {
        localData = new Dictionary<string, string>();
		var entries = xmlDoc.SelectNodes("properties/entry");
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(entries);
		while (enumerator.MoveNext()) {
			object current = enumerator.Current;
			if (!(current is XmlNode)) {
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(XmlNode));
			}
			var node = ((XmlNode)(current));
			// Each entry needs a key attribute. A repeated key keeps the text of its last entry.
			localData[node.Attributes.GetNamedItem("key").Value] = node.InnerText.ToString();
		}
		// DontRequireReceiver avoids an error when nothing listens. Components on this GameObject
		// that have localisationLoaded run only after the table is full.
		SendMessage("localisationLoaded", SendMessageOptions.DontRequireReceiver);
	}
}

[Serializable]
public class MobclixOperations : MonoBehaviour {
}
