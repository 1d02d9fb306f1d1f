/*
 * One state of a StateManager: a component on the owner's object. Only the current state is
 * enabled, so only its Update runs. Used as a plain component as well (Stage, StageController).
 */
using UnityEngine;

public class State<T> : MonoBehaviour
{
	public T Owner { get; set; }
	
	public virtual void OnEnter()
	{
	}
	
	public virtual void OnExit()
	{
	}
}
