/// <summary>
/// Help panel state: still in its tutorial, or ready.
/// </summary>
public enum Status_PnHelp {
	isTutorial,
	isReady
}
