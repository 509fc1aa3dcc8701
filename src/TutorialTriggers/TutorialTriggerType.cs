public enum TutorialTriggerType {
	Hop,
	TurnLeft,
	TurnRight,
	ShootLeft,
	ShootUp,
	Clear,
	NumTriggerTypes
}
