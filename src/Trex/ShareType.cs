public enum ShareType {
	GENERAL,
	FACEBOOK,
	TWITTER
}
