using System;
using DevExpress.DashboardCommon;

namespace Example {
	/// <summary>
	/// Prints the layout of each card template after hiding its sub value.
	/// </summary>
	static class Program {
		static void Main() {
			CardStretchedLayoutTemplate stretched = new CardStretchedLayoutTemplate();
			CardCompactLayoutTemplate compact = new CardCompactLayoutTemplate();
			CardLightweightLayoutTemplate lightweight = new CardLightweightLayoutTemplate();
			stretched.SubValue.Visible = false;
			compact.SubValue.Visible = false;
			lightweight.SubValue.Visible = false;
			foreach(CardLayoutTemplate template in new CardLayoutTemplate[] { stretched, compact, lightweight }) {
				Console.WriteLine("{0} (width {1} to {2}), sub value hidden:", template.TemplateType, template.MinWidth, template.MaxWidth?.ToString() ?? "any");
				CardLayout layout = template.GetLayout();
				for(int i = 0; i < layout.Rows.Count; i++) {
					CardRowBase row = layout.Rows[i];
					Console.WriteLine("  row {0}: {1}, aligned {2}", i + 1, row is CardSparklineRow ? "sparkline" : "elements", row.VerticalAlignment);
					CardRow elementRow = row as CardRow;
					if(elementRow == null)
						continue;
					if(elementRow.Elements.Count == 0)
						Console.WriteLine("    (empty)");
					foreach(CardRowElement element in elementRow.Elements)
						Console.WriteLine("    {0}", Describe(element));
				}
			}
		}
		static string Describe(CardRowElement element) {
			CardRowDataElement data = element as CardRowDataElement;
			if(data != null)
				return string.Format("{0} value, {1}, font {2}, colour {3}", data.ValueType, data.HorizontalAlignment, data.FontSize, data.PredefinedForeColor);
			CardRowTextElement text = element as CardRowTextElement;
			if(text != null)
				return string.Format("text \"{0}\", {1}, font {2}, colour {3}", text.Text, text.HorizontalAlignment, text.FontSize, text.PredefinedForeColor);
			return string.Format("delta indicator, {0}", element.HorizontalAlignment);
		}
	}
}
