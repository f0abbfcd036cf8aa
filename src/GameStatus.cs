/// <summary>
/// The game's phases: main menu, playing, paused, stopped, ended, restarting.
/// </summary>
public enum GameStatus {
	MainUI,
	Playing,
	Pause,
	stop,
	End,
	Restart
}
