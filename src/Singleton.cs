/*
 * A generic accessor that finds the one scene object of type T on first use and caches it.
 */
using UnityEngine;
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T instance;
	public static T GetInstance {
		get {
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
				if(instance == null) {
					Debug.Log("Nothing" + typeof(T).ToString());
					return null;
				}
			}
			return instance;
		}
	}
}
