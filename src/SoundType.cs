public enum SoundType {
	BOOP,
	SWISH,
	FLICK,
	CHACHING,
	GRENADE
}
