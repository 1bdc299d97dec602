/*
 * Serializable settings holding a GameObject, a count and an expand flag.
 */
using UnityEngine;

[System.Serializable]
public class ObjectPoolItem{
	public int amountToPool;
	public GameObject objectToPool;
	public bool shouldExpand;
}
