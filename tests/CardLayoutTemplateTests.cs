/*
 * Checks the rows that the stretched, compact and lightweight card layout templates build by
 * default, and how later changes to a template's elements, widths, saved settings or clone show
 * up. Each test builds a template, calls GetLayout and inspects rows by index, casting them to
 * CardRow and reading data elements through Data. Rows stay at fixed positions, so an element's
 * index identifies what it shows. Every GetLayout call returns a new CardLayout, so a layout taken
 * before a change keeps its old rows.
 */
using System.Linq;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.ViewModel;
using Xunit;

namespace DashboardCommon.Tests {
	public class CardLayoutTemplateTests {
		/// <summary>
		/// Casts the row to CardRow and the element at index to CardRowDataElement, so it throws
		/// InvalidCastException on a sparkline row or on an indicator or text element; callers pass
		/// only positions that the defaults put data at.
		/// </summary>
		static CardRowDataElement Data(CardRowBase row, int index = 0) {
			return (CardRowDataElement)((CardRow)row).Elements[index];
		}

		[Fact]
		public void StretchedDefaultLayout() {
			// By default the stretched layout has six rows with the sparkline last; row 0 holds
			// the actual value at the left in 11-point Tertiary, followed by the indicator.
			CardLayout layout = new CardStretchedLayoutTemplate().GetLayout();
			Assert.Equal(6, layout.Rows.Count);
			Assert.IsType<CardSparklineRow>(layout.Rows[5]);
			Assert.Equal(CardVerticalAlignment.Top, layout.Rows[0].VerticalAlignment);
			CardRowDataElement top = Data(layout.Rows[0]);
			Assert.Equal(CardRowElementType.ActualValue, top.ValueType);
			Assert.Equal(CardHorizontalAlignment.Left, top.HorizontalAlignment);
			Assert.Equal(11, top.FontSize);
			Assert.Equal(CardPredefinedColor.Tertiary, top.PredefinedForeColor);
			// The indicator sits at index 1 of the top row, after the actual value, so that row
			// has two elements.
			Assert.IsType<CardRowIndicatorElement>(((CardRow)layout.Rows[0]).Elements[1]);
			Assert.Equal(CardRowElementType.Title, Data(layout.Rows[1]).ValueType);
			Assert.Equal(18, Data(layout.Rows[1]).FontSize);
			Assert.Equal(CardRowElementType.Subtitle, Data(layout.Rows[2]).ValueType);
			Assert.Equal(CardRowElementType.PercentVariation, Data(layout.Rows[3]).ValueType);
			Assert.Equal(CardRowElementType.AbsoluteVariation, Data(layout.Rows[4]).ValueType);
			Assert.Equal(20, Data(layout.Rows[4]).FontSize);
		}
		[Fact]
		public void CompactDefaultLayout() {
			// By default the compact layout has five rows: title, subtitle (not indented), actual
			// value with indicator, a combined variation row, then the sparkline.
			CardLayout layout = new CardCompactLayoutTemplate().GetLayout();
			Assert.Equal(5, layout.Rows.Count);
			Assert.Equal(new[] { CardRowElementType.Title, CardRowElementType.Subtitle, CardRowElementType.ActualValue }, layout.Rows.Take(3).Select(r => Data(r).ValueType).ToArray());
			Assert.Equal(0, ((CardRow)layout.Rows[1]).Indent);
			Assert.IsType<CardRowIndicatorElement>(((CardRow)layout.Rows[2]).Elements[1]);
			// Row 3 holds absolute variation, a Neutral "/" text element and percent variation, in
			// that order.
			var bottom = ((CardRow)layout.Rows[3]).Elements;
			Assert.Equal(3, bottom.Count);
			Assert.Equal(CardRowElementType.AbsoluteVariation, ((CardRowDataElement)bottom[0]).ValueType);
			CardRowTextElement slash = Assert.IsType<CardRowTextElement>(bottom[1]);
			Assert.Equal("/", slash.Text);
			Assert.Equal(CardPredefinedColor.Neutral, slash.PredefinedForeColor);
			Assert.Equal(CardRowElementType.PercentVariation, ((CardRowDataElement)bottom[2]).ValueType);
			// Every element in the combined variation row is left-aligned, including the slash.
			Assert.True(bottom.All(e => e.HorizontalAlignment == CardHorizontalAlignment.Left));
			Assert.IsType<CardSparklineRow>(layout.Rows[4]);
		}
		[Fact]
		public void LightweightDefaultLayoutHidesIndicatorAndSparkline() {
			// By default the lightweight layout has three rows of one element each, with no
			// indicator element and no sparkline row.
			CardLightweightLayoutTemplate template = new CardLightweightLayoutTemplate();
			CardLayout layout = template.GetLayout();
			Assert.Equal(3, layout.Rows.Count);
			Assert.All(layout.Rows, row => Assert.Single(((CardRow)row).Elements));
			Assert.Equal(16, Data(layout.Rows[0]).FontSize);
			Assert.Equal(CardPredefinedColor.Primary, Data(layout.Rows[0]).PredefinedForeColor);
			Assert.Equal(CardRowElementType.Title, Data(layout.Rows[1]).ValueType);
			Assert.Equal(CardRowElementType.Subtitle, Data(layout.Rows[2]).ValueType);
			Assert.Equal(0, ((CardRow)layout.Rows[1]).Indent);
			// Only the value row is indented; the title row has indent 0.
			Assert.NotEqual(0, ((CardRow)layout.Rows[0]).Indent);
		}
		[Fact]
		public void ChangedElementsShowInTheNextLayout() {
			CardStretchedLayoutTemplate template = new CardStretchedLayoutTemplate();
			CardLayout before = template.GetLayout();
			// Hiding SubValue leaves row 2 in place with no elements, while hiding the sparkline
			// removes its row, so the count drops from 6 to 5.
			template.SubValue.Visible = false;
			template.Sparkline.Visible = false;
			// Switching the main value to a variation type gives row 1 the Auto colour.
			template.MainValue.ValueType = CardRowElementType.AbsoluteVariation;
			CardLayout layout = template.GetLayout();
			Assert.NotSame(before, layout);
			Assert.Equal(5, layout.Rows.Count);
			Assert.Empty(((CardRow)layout.Rows[2]).Elements);
			Assert.Equal(CardPredefinedColor.Auto, Data(layout.Rows[1]).PredefinedForeColor);
			// The layout taken before the changes still has its subtitle element, so changes reach
			// only layouts built afterwards.
			Assert.Single(((CardRow)before.Rows[2]).Elements);
		}
		[Fact]
		public void DeltaVariationTypesTakeAutoColour() {
			CardLightweightLayoutTemplate template = new CardLightweightLayoutTemplate();
			// In the lightweight template SubValue fills row 1 and BottomValue fills row 2;
			// percent variation gets Auto, while percent of target gets Tertiary.
			template.SubValue.ValueType = CardRowElementType.PercentVariation;
			template.BottomValue.ValueType = CardRowElementType.PercentOfTarget;
			CardLayout layout = template.GetLayout();
			Assert.Equal(CardPredefinedColor.Auto, Data(layout.Rows[1]).PredefinedForeColor);
			Assert.Equal(CardPredefinedColor.Tertiary, Data(layout.Rows[2]).PredefinedForeColor);
		}
		[Fact]
		public void CompactSlashOnlyBetweenTwoVisibleValues() {
			CardCompactLayoutTemplate template = new CardCompactLayoutTemplate();
			// The slash appears only when both bottom values are visible; hiding either one leaves
			// a single data element and no separator.
			template.BottomSubValue2.Visible = false;
			var bottom = ((CardRow)template.GetLayout().Rows[3]).Elements;
			Assert.IsType<CardRowDataElement>(Assert.Single(bottom));
			template.BottomSubValue2.Visible = true;
			template.BottomSubValue1.Visible = false;
			bottom = ((CardRow)template.GetLayout().Rows[3]).Elements;
			// With the first bottom value hidden, the percent variation remains, so
			// BottomSubValue1 is the absolute variation and BottomSubValue2 is the percent
			// variation.
			Assert.Equal(CardRowElementType.PercentVariation, ((CardRowDataElement)Assert.Single(bottom)).ValueType);
		}
		[Fact]
		public void WidthDefaults() {
			CardLayoutTemplate stretched = new CardStretchedLayoutTemplate();
			CardLayoutTemplate compact = new CardCompactLayoutTemplate();
			CardLayoutTemplate lightweight = new CardLightweightLayoutTemplate();
			// Widths are nullable ints: stretched starts at 200 with no maximum, compact spans 125
			// to 150 and lightweight spans 100 to 150.
			Assert.Equal(200, stretched.MinWidth);
			Assert.Null(stretched.MaxWidth);
			Assert.Equal(new int?[] { 125, 150 }, new[] { compact.MinWidth, compact.MaxWidth });
			Assert.Equal(new int?[] { 100, 150 }, new[] { lightweight.MinWidth, lightweight.MaxWidth });
		}
		[Fact]
		public void SettingsSurviveSaveAndLoad() {
			// Setting MaxWidth to null clears compact's default of 150, and the round trip must
			// keep it null.
			CardCompactLayoutTemplate template = new CardCompactLayoutTemplate { MinWidth = 130, MaxWidth = null };
			template.MainValue.ValueType = CardRowElementType.Dimension;
			template.MainValue.DimensionIndex = 2;
			template.Sparkline.Visible = false;
			var xml = template.SaveSettings();
			// The root element of the saved settings is named after the template class.
			Assert.Equal("CardCompactLayoutTemplate", xml.Name.LocalName);

			CardCompactLayoutTemplate restored = new CardCompactLayoutTemplate();
			restored.LoadSettings(xml);
			Assert.Equal(130, restored.MinWidth);
			Assert.Null(restored.MaxWidth);
			Assert.Equal(CardRowElementType.Dimension, restored.MainValue.ValueType);
			Assert.Equal(2, restored.MainValue.DimensionIndex);
			Assert.False(restored.Sparkline.Visible);
			// The indicator was never changed here, so it reloads with its default visible state.
			Assert.True(restored.DeltaIndicator.Visible);
			// Saving the restored template again produces identical XML text, so load and save are
			// symmetric.
			Assert.Equal(xml.ToString(), restored.SaveSettings().ToString());
		}
		[Fact]
		public void CloneCopiesSettingsIntoATemplateOfTheSameKind() {
			CardLightweightLayoutTemplate template = new CardLightweightLayoutTemplate();
			// The lightweight default hides the indicator; turning it on adds a second element to
			// row 0, and the clone's layout shows this too.
			template.DeltaIndicator.Visible = true;
			template.BottomValue.ValueType = CardRowElementType.CardName;
			CardLayoutTemplate copy = template.Clone();
			Assert.IsType<CardLightweightLayoutTemplate>(copy);
			Assert.Equal(CardLayoutTemplateType.Lightweight, copy.TemplateType);
			Assert.NotSame(template, copy);
			// The clone is a separate object whose saved settings match the original's text for
			// text.
			Assert.Equal(template.SaveSettings().ToString(), copy.SaveSettings().ToString());
			Assert.Equal(2, ((CardRow)copy.GetLayout().Rows[0]).Elements.Count);
		}
	}
}
