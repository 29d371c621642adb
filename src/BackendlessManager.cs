/*
 * Loads the cross-promotion partner list from the game's server when the scene starts. Each entry
 * holds bundleId, name, gold and link; WebviewManager waits for isDataLoad before reading
 * localCrossModuleData.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class BackendlessManager : MonoBehaviour {
	/// <summary>
	/// Address of the partner list on the game's server (set in the scene).
	/// </summary>
	public string url;

	/// <summary>
	/// The partner list, a JSON array; null until loaded.
	/// </summary>
	public JSONNode localCrossModuleData;

	/// <summary>
	/// True once localCrossModuleData holds the list. It stays false if the load fails.
	/// </summary>
	public bool isDataLoad = false;

	void Start(){
		StartCoroutine(loadCrossModuleData());
	}

	IEnumerator loadCrossModuleData(){
		WWW w = new WWW(url);
		yield return w;

		if (w.error == null) {
			localCrossModuleData = JSON.Parse(w.text);
			isDataLoad = true;
		} else {
			Debug.Log("cross module data error: " + w.error);
		}
	}
}
