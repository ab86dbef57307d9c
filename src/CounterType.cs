namespace LANRIDOR {
	public enum CounterType {
		Scores,
		Crystals,
		Xp,
	}
}
