/*
 * Gives each subclass one lazily created instance, built on first access to Instance under a lock
 * checked twice, so concurrent first calls create only one.
 */
using UnityEngine;

public abstract class Singleton<T> where T : new () {

	private static object _lock   = new object();
	private static T     _instance;
    protected Singleton() { }
    public static T Instance {
        get {
            if( _instance == null )
            {
                lock( _lock )
                {
                    if( _instance == null )
                    {
                        _instance = new T();
                    }
                }
            }
            return _instance;
        }
    }
}
