/*
 * Instance finds a loaded T on first access and caches it; with none found it returns null.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T instance;
	
	public static T Instance {
		get {
			if(instance == null) {
				instance = (T) FindObjectOfType(typeof(T));
				if (instance == null) {
				}
			}		
			return instance;
		}
	}
}
