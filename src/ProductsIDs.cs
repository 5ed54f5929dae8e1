/*
 * Static lookup tables for in-app products. VALUES maps the pack names pack1 to pack4 to numbers,
 * and three tables map each store's product IDs to those pack names or to removeAds. getStoreId
 * turns a pack name back into the product ID of a given store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ProductsIDs : MonoBehaviour {
	[NonSerialized]
	public static Hashtable VALUES;
	[NonSerialized]
	public static Hashtable IOS_IDS;
	[NonSerialized]
	public static Hashtable AMAZON_IDS;
	[NonSerialized]
	public static Hashtable GOOGLE_IDS;
	static ProductsIDs() {
		// removeAds appears in the store tables but has no entry here.
		VALUES = new Hashtable {
			{ "pack1", 3000 },
			{ "pack2", 8000 },
			{ "pack3", 20000 },
			{ "pack4", 50000 }
		};
		IOS_IDS = new Hashtable {
			{ "bp_pack_1_", "pack1" },
			{ "bp_pack_2_", "pack2" },
			{ "bp_pack_3_", "pack3" },
			{ "bp_pack_4_", "pack4" },
			{ "bp_removeAds", "removeAds" }
		};
		AMAZON_IDS = new Hashtable {
			{ "bpam_pack_1_", "pack1" },
			{ "bpam_pack_2_", "pack2" },
			{ "bpam_pack_3_", "pack3" },
			{ "bpam_pack_4_", "pack4" },
			{ "bpam_removeAds", "removeAds" }
		};
		GOOGLE_IDS = new Hashtable {
			{ "bpa_pack_1_", "pack1" },
			{ "bpa_pack_2_", "pack2" },
			{ "bpa_pack_3_", "pack3" },
			{ "bpa_pack_4_", "pack4" },
			{ "bpa_removeads", "removeAds" }
		};
	}
	/// <summary>
	/// Scans the table for the first entry whose value equals pid and returns its key. For example,
	/// ("pack2", AMAZON_IDS) returns "bpam_pack_2_". If no value matches, it returns null.
	/// </summary>
	public static string getStoreId(string pid, Hashtable storeIds) {
		string text = null;
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(storeIds);
		while (enumerator.MoveNext()) {
			DictionaryEntry dictionaryEntry = ((DictionaryEntry)(enumerator.Current));
			// Hashtable order is unspecified. This works because every value within each store
			// table is unique.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(dictionaryEntry.Value, pid)) {
				object key = dictionaryEntry.Key;
				if (!(key is string)) {
					key = Boo.Lang.Runtime.RuntimeServices.Coerce(key, typeof(string));
				}
				text = ((string)(key));
				break;
			}
		}
		return text;
	}
}
