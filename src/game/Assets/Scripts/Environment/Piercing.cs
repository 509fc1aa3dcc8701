public enum Piercing {
	None,
	Flesh,
	Wood,
	Metal,
	SOLID
}
