/// <summary>
/// How the player moves: walking comes first, so a new PlayerController starts on the ground.
/// </summary>
public enum PlayerType {
	Ground,
	Bird
}
