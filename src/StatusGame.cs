/// <summary>
/// Game phases: tutorial, waiting or playing.
/// </summary>
public enum StatusGame {
	isTutorial,
	isWaiting,
	isPlaying
}
