/// <summary>
/// 인게임 스테이트(GameState) 의 구분
/// </summary>
public enum GameStateID
{
	None = 0,
	Title,
}
