/*
 * Describes a stretched card that spreads values over the card's height. It has a top row, a
 * centered main value and subtitle, and two right-aligned bottom rows, with an optional sparkline
 * at the bottom. The constructor creates seven slots with defaults and links each to the template.
 * GetLayout reads the slots through their public properties, which return the same field objects.
 * SaveToXml and LoadFromXml persist the slots under fixed child names after the base class.
 */
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.Printing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace DevExpress.DashboardCommon {
    /// <summary>
    /// Card template with no width overrides, so the base class's minimum and maximum width
    /// defaults apply.
    /// </summary>
    public class CardStretchedLayoutTemplate : CardLayoutTemplate {
        protected override string ClassName { get { return Name; }}
        /// <summary>
        /// Child names for SaveToXml and LoadFromXml; both must use the same constant for a slot's
        /// settings to round-trip.
        /// </summary>
        const string xmlTopValue = "TopValue";
        const string xmlMainValue = "MainValue";
        const string xmlSubValue = "SubValue";
        const string xmlBottomValue1 = "BottomValue1";
        const string xmlBottomValue2 = "BottomValue2";
        const string xmlDeltaIndicator = "DeltaIndicator";
        const string xmlSparkline = "Sparkline";

        const string Name = "CardStretchedLayoutTemplate";

        /// <summary>
        /// Read-only slot properties; Content serialization makes the designer persist each slot's
        /// settings, not a reference to it.
        /// </summary>
        [DevExpressDashboardCoreLocalizedDescription("CardStretchedLayoutTemplateTopValue"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement TopValue { get { return topValue; }}

        [DevExpressDashboardCoreLocalizedDescription("CardStretchedLayoutTemplateMainValue"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement MainValue { get { return mainValue; }}

        [DevExpressDashboardCoreLocalizedDescription("CardStretchedLayoutTemplateSubValue"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement SubValue { get { return subValue; }}

        [DevExpressDashboardCoreLocalizedDescription("CardStretchedLayoutTemplateBottomValue1"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement BottomValue1 { get { return bottomValue1; }}

        [DevExpressDashboardCoreLocalizedDescription("CardStretchedLayoutTemplateBottomValue2"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement BottomValue2 { get { return bottomValue2; }}

        [DevExpressDashboardCoreLocalizedDescription("CardStretchedLayoutTemplateDeltaIndicator"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateElement DeltaIndicator { get { return deltaIndicator; }}

        [DevExpressDashboardCoreLocalizedDescription("CardStretchedLayoutTemplateSparkline"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateElement Sparkline { get { return sparkline; }}

        /// <summary>
        /// Defaults: actual value at the top, title in the main slot, subtitle below it, percent
        /// variation in the first bottom row and absolute variation in the second.
        /// </summary>
        CardLayoutTemplateDataElement topValue = new CardLayoutTemplateDataElement { 
            ValueType = CardRowDataElementType.ActualValue,
        };
        CardLayoutTemplateDataElement mainValue = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.Title,
        };
        CardLayoutTemplateDataElement subValue = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.Subtitle,
        };
        CardLayoutTemplateDataElement bottomValue1 = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.PercentVariation
        };
        CardLayoutTemplateDataElement bottomValue2 = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.AbsoluteVariation
        };
        /// <summary>
        /// The indicator and sparkline slots carry only visibility and context, with no value type
        /// or dimension.
        /// </summary>
        CardLayoutTemplateElement deltaIndicator = new CardLayoutTemplateElement();
        CardLayoutTemplateElement sparkline = new CardLayoutTemplateElement();

        /// <summary>
        /// Gives each slot this template as its Context; a new slot field needs the same
        /// assignment.
        /// </summary>
        public CardStretchedLayoutTemplate() {
            mainValue.Context = this;
            subValue.Context = this;
            topValue.Context = this;
            bottomValue1.Context = this;
            bottomValue2.Context = this;
            deltaIndicator.Context = this;
            sparkline.Context = this;
        }

        /// <summary>
        /// Builds a new layout from the current slot settings on each call. All five rows are added
        /// even when their slots are hidden.
        /// </summary>
        public override CardLayout GetLayout() {
            CardLayout layout = new CardLayout();

            // A top-aligned row holding the top value on the left and the indicator on the right,
            // so the two share one line at opposite edges.
            CardRow topRow = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Top
            };
            // Non-variation top values use Tertiary at 11 points; delta variation types switch to
            // Auto.
            if (TopValue.Visible) {
                topRow.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Left,
                    ValueType = TopValue.ValueType,
                    DimensionIndex = TopValue.DimensionIndex,
                    FontSize = 11,
                    PredefinedForeColor = TopValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Tertiary
                });
            }
            if (deltaIndicator.Visible) {
                topRow.Elements.Add(new CardRowIndicatorElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Right,
                });
            }

            CardRow mainRow = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Center
            };
            // The main value is centered at 18 points. Delta variation types get Auto instead of
            // Primary.
            if (MainValue.Visible) {
                mainRow.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    DimensionIndex = MainValue.DimensionIndex,
                    ValueType = MainValue.ValueType,
                    FontSize = 18,
                    PredefinedForeColor = MainValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Primary,
                });
            }

            CardRow subRow = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Center
            };
            // The subtitle uses 11 points with Tertiary for non-variation values, smaller than the
            // main value above it.
            if (SubValue.Visible) {
                subRow.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    ValueType = SubValue.ValueType,
                    DimensionIndex = SubValue.DimensionIndex,
                    FontSize = 11,
                    PredefinedForeColor = SubValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Tertiary
                });
            }

            // Both bottom rows align to the bottom of the card, and each right-aligns its value.
            CardRow bottomRow1 = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Bottom
            };
            if (BottomValue1.Visible) {
                bottomRow1.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Right,
                    ValueType = BottomValue1.ValueType,
                    DimensionIndex = BottomValue1.DimensionIndex,
                    FontSize = 11,
                    PredefinedForeColor = BottomValue1.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Primary
                });
            }
            CardRow bottomRow2 = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Bottom
            };
            // The second bottom value uses 20 points, larger than the main value's 18. With the
            // defaults, the absolute variation is therefore the largest text on the card.
            if (BottomValue2.Visible) {
                bottomRow2.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Right,
                    ValueType = BottomValue2.ValueType,
                    DimensionIndex = BottomValue2.DimensionIndex,
                    FontSize = 20,
                    PredefinedForeColor = BottomValue2.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Primary
                });
            }
            // Vertical order: top, main, sub, first bottom, second bottom.
            layout.Rows.AddRange(new CardRowBase[] { topRow, mainRow, subRow, bottomRow1, bottomRow2 });

            // When visible, the sparkline row follows the bottom rows and is bottom-aligned,
            // unlike the centered sparkline rows of the compact and lightweight templates.
            if (sparkline.Visible)
                layout.Rows.Add(new CardSparklineRow() {
                    VerticalAlignment = CardVerticalAlignment.Bottom
                });
            return layout;
        }
        protected internal override CardLayoutTemplateType Type { get { return CardLayoutTemplateType.Stretched; }}

        /// <summary>
        /// Returns a fresh template with default slot settings; this instance's slots are not
        /// copied.
        /// </summary>
        protected internal override CardLayoutTemplate CreateInstance() {
            return new CardStretchedLayoutTemplate();
        }
        /// <summary>
        /// Writes the base part first, then the seven slots by child name; this list must stay in
        /// step with LoadFromXml.
        /// </summary>
        protected internal override void SaveToXml(XElement element) {
            base.SaveToXml(element);
            topValue.SaveToXml(element, xmlTopValue);
            mainValue.SaveToXml(element, xmlMainValue);
            subValue.SaveToXml(element, xmlSubValue);
            bottomValue1.SaveToXml(element, xmlBottomValue1);
            bottomValue2.SaveToXml(element, xmlBottomValue2);
            deltaIndicator.SaveToXml(element, xmlDeltaIndicator);
            sparkline.SaveToXml(element, xmlSparkline);
        }
        /// <summary>
        /// Restores base state first, then the slots in the same order and under the same names
        /// that SaveToXml wrote them.
        /// </summary>
        protected internal override void LoadFromXml(XElement element) {
            base.LoadFromXml(element);
            topValue.LoadFromXml(element, xmlTopValue);
            mainValue.LoadFromXml(element, xmlMainValue);
            subValue.LoadFromXml(element, xmlSubValue);
            bottomValue1.LoadFromXml(element, xmlBottomValue1);
            bottomValue2.LoadFromXml(element, xmlBottomValue2);
            deltaIndicator.LoadFromXml(element, xmlDeltaIndicator);
            sparkline.LoadFromXml(element, xmlSparkline);
        }
    }
}
