/*
 * Reuses instances of prefab components so callers take objects and give them back instead of
 * instantiating and destroying them. GetObject finds a per-prefab stack by the prefab's instance
 * ID, then pops an instance or instantiates a new one. It also records in a second map which stack
 * that instance came from. ReturnObject uses that record to push the instance back, deactivate it
 * and park it under the pool's transform. Each prefab must always be requested with the same
 * component type, because the stored stack is cast back to that type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameObjectPool : Singleton<GameObjectPool>
{
	private Dictionary<int, PoolData> pools = new Dictionary<int, PoolData>();
	/// <summary>
	/// Maps each handed-out instance's ID to its stack; an entry exists only between GetObject and
	/// ReturnObject.
	/// </summary>
	private Dictionary<int, PoolData> instanceLink = new Dictionary<int, PoolData>();
	private Transform cachedTransform;

	protected override void Init()
	{
		cachedTransform = transform;
	}
	//-----------------------------------------------------------------
	private class PoolData
	{
		protected UnityEngine.Object prefab;
	}
	
	private class PoolData<T> : PoolData where T : Component
	{
		private Stack<T> objects = new Stack<T>();
		
		public PoolData(T prefab)
		{
			this.prefab = prefab;
		}
		
		public T GetObject()
		{
			if(objects.Count > 0)
			{
				return objects.Pop();
			}
			else
			{
				return (T)Object.Instantiate(prefab);
			}
		}
				
		public void Add(T instance)
		{
			objects.Push(instance);
		}
	}
	//-----------------------------------------------------------------
	public T GetObject<T>(T prefab) where T : Component
	{
		T instance;
		PoolData data;
		if(pools.TryGetValue(prefab.GetInstanceID(), out data))
		{
			instance = ((PoolData<T>)data).GetObject();
		}
		else
		{
			data = new PoolData<T>(prefab);
			pools.Add(prefab.GetInstanceID(), data);
			instance = ((PoolData<T>)data).GetObject();
		}
		instance.transform.parent = null;
		instanceLink.Add(instance.GetInstanceID(), data);
		instance.gameObject.SetActive(true);
		return instance;
	}
	
	public void ReturnObject<T>(T instance)  where T : Component
	{
		PoolData data;
		if(instanceLink.TryGetValue(instance.GetInstanceID(), out data) == true)
		{
			((PoolData<T>)data).Add(instance);
			instanceLink.Remove(instance.GetInstanceID());
		}
		else if(!pools.ContainsKey(instance.GetInstanceID()))
		{
			data = new PoolData<T>(instance);
			((PoolData<T>)data).Add(instance);
			pools.Add(instance.GetInstanceID(), data);
		}
		
		instance.transform.parent = cachedTransform;
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localRotation = Quaternion.identity;
		instance.gameObject.SetActive(false);
	}
}
