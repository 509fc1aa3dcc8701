public enum DeathState {
	None,
	Crumble
}
