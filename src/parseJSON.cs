using UnityEngine;

/// <summary>
/// Marked serializable so Unity can serialize these public array fields.
/// </summary>
[System.Serializable]
public class parseJSON {
	
	public string[] rank;
	public string[] name;
	public string[] score;
	public Sprite[] imageAvar;
	public string[] fbId;
	
}
