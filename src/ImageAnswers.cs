using UnityEngine;

/// <summary>
/// Serializable so the answer sprites can be assigned in the Unity inspector.
/// </summary>
[System.Serializable]
public class ImageAnswers {
	public Sprite spr_Dap_an_khong_chon;
	public Sprite spr_Dap_an_chon;
	public Sprite spr_Dap_an_dung;
	public Sprite spr_Dap_an_sai;
}
