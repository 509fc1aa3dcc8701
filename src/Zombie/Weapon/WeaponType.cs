public enum WeaponType {
	Pistol,
	Lightning,
	Chainsaw
}
