/// <summary>
/// The screen the game shows; SceneSetup.currentScreen drives the back button.
/// </summary>
public enum GameScreen { _Home, _Playing, _Paused, _Settings, _GameOver, _Difficulty, _LeaderBoard }
