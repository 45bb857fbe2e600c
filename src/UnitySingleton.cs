/*
 * The first component to wake is kept across scene loads; later duplicates destroy themselves.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : Component
{
	public static T Instance;
	protected virtual void Awake()
	{
		if(Instance)
		{
			Destroy(this);
		}
		else
		{
			DontDestroyOnLoad(this);
			Instance = this as T;
		}
	}
}
