/*
 * Generic base for components that need one shared instance. The getter returns the cached T, or
 * else finds T in the scene, or else builds a new one. The static field is separate for each
 * closed generic type, so every subclass has its own instance.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	private static T _mInstance;

	protected static Singleton<T> mInstance
	{ 
		get
		{
			// Unity's bool test treats a destroyed object as missing, so a destroyed instance is
			// searched for again.
			if (!Singleton<T>._mInstance)
			{
				var instances = FindObjectsOfType<T>();
				if (instances.Length != 0)
				{
					if (instances.Length == 1)
					{
						Singleton<T>._mInstance = instances[0];
						Singleton<T>._mInstance.gameObject.name = typeof(T).Name;
						return Singleton<T>._mInstance;
					}
					else
					{
						// When two or more are found, all of them are destroyed, and a fresh
						// instance is created below on a persistent object.
						Debug.LogError("You have more than one " + typeof(T).Name + " in the scene. You only need 1, it's a singleton!");
						foreach (var instance in instances)
						{
							Destroy(instance.gameObject);
						}
					}
				}
				var go = new GameObject(typeof(T).Name, typeof(T));
				Singleton<T>._mInstance = go.GetComponent<T>();
				DontDestroyOnLoad(go);
			}
			return Singleton<T>._mInstance;
		}
		set
		{
			Singleton<T>._mInstance = value as T;
		}
	}
}
