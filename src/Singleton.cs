/*
 * A component with one instance: Instance finds it in the scene or creates it on a new object.
 * Init runs once, from Awake.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	private static T s_Instance;
	
	public static T Instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = (T)FindObjectOfType(typeof(T));
				if( s_Instance == null )
				{
					s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return s_Instance;
		}
	}
	
	protected virtual void Awake()
	{
		if( s_Instance == null )
		{
			s_Instance = (T)this;
		}
		Init();
	}
	
	protected virtual void Init()
	{
	}
}
