public enum SunStateType {
	Sunny,
	Rainy
}
