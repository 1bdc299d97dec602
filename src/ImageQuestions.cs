using UnityEngine;

/// <summary>
/// Serializable so the step sprites can be assigned in the Unity inspector.
/// </summary>
[System.Serializable]
public class ImageQuestions {
	public Sprite spr_Moccauhoi_macdinh;
	public Sprite spr_Moccauhoi_quantrong;
	public Sprite spr_Moccauhoi_tieptheo;
	public Sprite spr_Moccauhoi_daqua;
}
