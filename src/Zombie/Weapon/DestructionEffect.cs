public enum DestructionEffect {
	None,
	Fire,
	Laser,
	Electricity
}
