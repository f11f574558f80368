namespace DevExpress.DashboardCommon {
	public enum CardLayoutTemplateType {
		Stretched,
		Compact,
		Lightweight
	}
	public enum CardVerticalAlignment {
		Top,
		Center,
		Bottom
	}
	public enum CardHorizontalAlignment {
		Left,
		Center,
		Right
	}
	/// <summary>
	/// Auto lets the viewer colour a value by its delta state.
	/// </summary>
	public enum CardPredefinedColor {
		Auto,
		Primary,
		Tertiary,
		Neutral
	}
}
