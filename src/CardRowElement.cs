namespace DevExpress.DashboardCommon {
	public abstract class CardRowElement {
		public CardHorizontalAlignment HorizontalAlignment { get; set; }
	}
	/// <summary>
	/// Shows one value of the card; DimensionIndex picks the dimension for dimension values.
	/// </summary>
	public class CardRowDataElement : CardRowElement {
		public CardRowDataElementType ValueType { get; set; }
		public int DimensionIndex { get; set; }
		public int FontSize { get; set; }
		public CardPredefinedColor PredefinedForeColor { get; set; }
	}
	public class CardRowIndicatorElement : CardRowElement {
	}
	public class CardRowTextElement : CardRowElement {
		public string Text { get; set; }
		public int FontSize { get; set; }
		public CardPredefinedColor PredefinedForeColor { get; set; }
	}
}
