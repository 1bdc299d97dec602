using UnityEngine;
using System.Collections.Generic;

public class NewObjectPooled : MonoBehaviour {
	public static NewObjectPooled THIS;
	public List<ObjectPoolItem> itemsToPool;
	public List<GameObject> objPoolings;

	void Awake () {
		THIS = this;
	}

	/// <summary>
	/// Fills the pool with amountToPool inactive copies of each item.
	/// </summary>
	void Start () {
		foreach (ObjectPoolItem item in itemsToPool) {
			for (int i = 0; i < item.amountToPool; i++) {
				GameObject obj = Instantiate (item.objectToPool);
				obj.SetActive (false);
				objPoolings.Add (obj);
			}
		}
	}
}
