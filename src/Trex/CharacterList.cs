public static class CharacterList {
	public const int MUNCH_BUNCH = (int)CharacterType.ROB;
}
