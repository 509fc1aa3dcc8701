public enum Direction {
	None,
	Left,
	Right,
	Forward,
	Back
}
