/*
 * A ScriptableObject base that carries only a data version number.
 */
using UnityEngine;

public class DataClassBase : ScriptableObject
{
	public int DATA_VERSION;
}
