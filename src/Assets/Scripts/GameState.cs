public enum GameState {
	RUNNING,
	PAUSED
}
