/*
 * Kinds of element a card row can hold: values and variations, dimensions, names and titles,
 * indicators, text and sparklines.
 */
using DevExpress.PivotGrid.Criteria;
using DevExpress.DataProcessing;
namespace DevExpress.DashboardCommon.ViewModel {
	public enum CardRowElementType {
		ActualValue,
		AbsoluteVariation,
		PercentVariation,
		PercentOfTarget,
		TargetValue,
		Dimension,
		CardName,
		Title,
		Subtitle,
		Indicator,
		Text,
		Sparkline
	}
}
