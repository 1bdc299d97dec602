/*
 * Serializable pair of sprites, so it shows up in the Unity Inspector as a field.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class ImageButton
{
    public Sprite Active;
    public Sprite Disable;
}
