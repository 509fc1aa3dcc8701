public enum Platform {
	ANDROID,
	IOS,
	AMAZON_TV
}
