using System.Collections.Generic;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// The rows of a card, from top to bottom.
	/// </summary>
	public class CardLayout {
		public List<CardRowBase> Rows { get; } = new List<CardRowBase>();
	}
	public abstract class CardRowBase {
		public CardVerticalAlignment VerticalAlignment { get; set; }
	}
	/// <summary>
	/// A row of elements, shown from left to right in the order they were added.
	/// </summary>
	public class CardRow : CardRowBase {
		const int DefaultIndent = 5;
		public List<CardRowElement> Elements { get; } = new List<CardRowElement>();
		public int Indent { get; set; } = DefaultIndent;
	}
	public class CardSparklineRow : CardRowBase {
	}
}
