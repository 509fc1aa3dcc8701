public enum ImpactStrength {
	None,
	Low,
	Medium,
	High,
	All
}
