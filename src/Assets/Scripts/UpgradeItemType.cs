public enum UpgradeItemType {
	Magnet,
	Shield,
	Pistol,
	Lightning,
	Chainsaw
}
