/*
 * Publishes the most recently awakened component and its sprites through a static reference.
 */
using UnityEngine;
using DG.Tweening;

public class Instance : MonoBehaviour
{

    public static Instance THIS;

    public Sprite[] sprites;

	// Use this for initialization
	void Awake ()
    {
        // Each later Awake overwrites this, so only the last one stays reachable.
        THIS = this;		
	}
}
