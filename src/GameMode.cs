/// <summary>
/// The play modes; GameConstants.CurrentGameMode starts as Mission.
/// </summary>
public enum GameMode {
	Mission,
	FreeRoam
}
