using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// It just disables all the FX gameobject when disabled, else, in Shuriken particles,
/// GameObject.SetActive(false/true) doesn't work properly.
/// Add EVERY gameobject for particle effects created to the list
/// </summary>
public class CFX_Manager : MonoBehaviour
{
    //NOTE: add EVERY gameobject for particle effect created to this list
    public List<GameObject> listFXs;
    
    void OnEnable()
    {
        // Listed objects follow this component on and off; a null entry throws and leaves later
        // entries unchanged.
        for(int i = 0; i < listFXs.Count; ++i)
            listFXs[i].SetActive(true);
    }
    
    public void OnDisable()
    {
        for(int i = 0; i < listFXs.Count; ++i)
            listFXs[i].SetActive(false);
    }
}
