/*
 * Describes a compact card as a set of configurable slots and turns them into a concrete card
 * layout. Seven slot objects are created with default value types. The constructor links each slot
 * back to the template, and read-only properties expose the slots to designers. GetLayout reads
 * each slot's Visible, ValueType and DimensionIndex at call time, so slot changes appear in the
 * next layout it builds. After the base class handles its own part, SaveToXml and LoadFromXml
 * write and read the same slots under fixed child names.
 */
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.Printing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace DevExpress.DashboardCommon {
    /// <summary>
    /// Card template whose layout has four left-aligned rows, plus an optional sparkline row
    /// beneath them.
    /// </summary>
    public class CardCompactLayoutTemplate : CardLayoutTemplate {
        /// <summary>
        /// Reports the Name constant, so renaming the C# class leaves this value unchanged.
        /// </summary>
        protected override string ClassName { get { return Name; }}
        /// <summary>
        /// SaveToXml and LoadFromXml both use these child names. Renaming one changes which XML
        /// child is read back, so data saved under the old name would no longer reach that slot.
        /// </summary>
        const string xmlMainValue = "MainValue";
        const string xmlSubValue = "SubValue";
        const string xmlBottomValue = "BottomValue";
        const string xmlBottomSubValue1 = "BottomSubValue1";
        const string xmlBottomSubValue2 = "BottomSubValue2";
        const string xmlDeltaIndicator = "DeltaIndicator";
        const string xmlSparkline = "Sparkline";

        const string Name = "CardCompactLayoutTemplate";
        /// <summary>
        /// This template allows widths from 125 to 150; the overrides near the end pass these
        /// defaults to the base class.
        /// </summary>
        const int DefaultMinWidth = 125;
        const int DefaultMaxWidth = 150;

        /// <summary>
        /// Each slot property returns the instance held in its field and never a replacement, so
        /// designers edit the slot in place. Content visibility makes the designer serializer write
        /// out the slot's inner properties rather than a reference. The converter is named by a
        /// string, so this assembly needs no reference to the design-time one.
        /// </summary>
        [DevExpressDashboardCoreLocalizedDescription("CardCompactLayoutTemplateMainValue"), 
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design"), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CardLayoutTemplateDataElement MainValue { get { return mainValue; } }

        [DevExpressDashboardCoreLocalizedDescription("CardCompactLayoutTemplateSubValue"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement SubValue { get { return subValue; }}

        [DevExpressDashboardCoreLocalizedDescription("CardCompactLayoutTemplateBottomValue"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement BottomValue { get { return bottomValue; }}

        [DevExpressDashboardCoreLocalizedDescription("CardCompactLayoutTemplateBottomSubValue1"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement BottomSubValue1 { get { return bottomSubValue1; }}

        [DevExpressDashboardCoreLocalizedDescription("CardCompactLayoutTemplateBottomSubValue2"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement BottomSubValue2 { get { return bottomSubValue2; }}

        [DevExpressDashboardCoreLocalizedDescription("CardCompactLayoutTemplateDeltaIndicator"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateElement DeltaIndicator { get { return deltaIndicator; }}

        [DevExpressDashboardCoreLocalizedDescription("CardCompactLayoutTemplateSparkline"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateElement Sparkline { get { return sparkline; }}

        /// <summary>
        /// Default value types per slot: title in the main row, subtitle below it, actual value in
        /// the first bottom row, and absolute and percent variation in the second bottom row. Each
        /// slot's ValueType can replace its default.
        /// </summary>
        CardLayoutTemplateDataElement mainValue = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.Title,
        };
        CardLayoutTemplateDataElement subValue = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.Subtitle,
        };
        CardLayoutTemplateDataElement bottomValue = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.ActualValue,
        };
        CardLayoutTemplateDataElement bottomSubValue1 = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.AbsoluteVariation
        };
        CardLayoutTemplateDataElement bottomSubValue2 = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.PercentVariation
        };
        /// <summary>
        /// The indicator and sparkline slots carry only visibility and context, with no value type
        /// or dimension.
        /// </summary>
        CardLayoutTemplateElement deltaIndicator = new CardLayoutTemplateElement();
        CardLayoutTemplateElement sparkline = new CardLayoutTemplateElement();

        /// <summary>
        /// Gives every slot this template as its Context; a new slot field needs the same
        /// assignment here.
        /// </summary>
        public CardCompactLayoutTemplate() {
            mainValue.Context = this;
            subValue.Context = this;
            bottomValue.Context = this;
            bottomSubValue1.Context = this;
            bottomSubValue2.Context = this;
            deltaIndicator.Context = this;
            sparkline.Context = this;
        }

        /// <summary>
        /// Builds a fresh CardLayout on each call from the current slot settings. A hidden slot
        /// only drops its element; the four rows are always added, so a template with every slot
        /// hidden still yields four empty rows.
        /// </summary>
        public override CardLayout GetLayout() {
            CardLayout layout = new CardLayout();
            CardRow mainRow = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Center
            };
            // Delta variation value types get the Auto foreground color and any other type gets
            // Primary. For example, switching this slot from Title to PercentVariation changes its
            // color from Primary to Auto.
            if (mainValue.Visible) {
                mainRow.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Left,
                    DimensionIndex = mainValue.DimensionIndex,
                    ValueType = mainValue.ValueType,
                    FontSize = 11,
                    PredefinedForeColor = mainValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Primary
                });
            }

            // The subtitle row sets Indent to zero and uses 9 points, with Tertiary for
            // non-variation values.
            CardRow subRow = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Center,
                Indent = 0
            };
            if (subValue.Visible) {
                subRow.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Left,
                    ValueType = subValue.ValueType,
                    DimensionIndex = subValue.DimensionIndex,
                    FontSize = 9,
                    PredefinedForeColor = subValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Tertiary
                });
            }

            CardRow bottomRow1 = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Center
            };
            if (bottomValue.Visible) {
                bottomRow1.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Left,
                    DimensionIndex = bottomValue.DimensionIndex,
                    ValueType = bottomValue.ValueType,
                    FontSize = 11,
                    PredefinedForeColor = bottomValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Primary
                });
            }
            // The indicator is appended after the bottom value, so with both visible it follows
            // the value within the same row.
            if (deltaIndicator.Visible) {
                bottomRow1.Elements.Add(new CardRowIndicatorElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Left
                });
            }

            CardRow bottomRow2 = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Center
            };
            // The sub-values in the second row use 9 points, smaller than the 11-point bottom
            // value above them.
            if (bottomSubValue1.Visible) {
                bottomRow2.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Left,
                    DimensionIndex = bottomSubValue1.DimensionIndex,
                    ValueType = bottomSubValue1.ValueType,
                    FontSize = 9,
                    PredefinedForeColor = bottomSubValue1.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Primary
                });
            }
            // The slash goes in only when both sub-values are visible, giving value, "/", value.
            // With just one visible, the row holds that value alone and no separator.
            if (bottomSubValue1.Visible && bottomSubValue2.Visible) {
                bottomRow2.Elements.Add(new CardRowTextElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Left,
                    FontSize = 9,
                    Text = "/", 
                    PredefinedForeColor = CardPredefinedColor.Neutral
                });
            }
            if (bottomSubValue2.Visible) {
                bottomRow2.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Left,
                    DimensionIndex = bottomSubValue2.DimensionIndex,
                    ValueType = bottomSubValue2.ValueType,
                    FontSize = 9,
                    PredefinedForeColor = bottomSubValue2.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Primary
                });
            }
            // This order fixes the vertical order on the card: main, sub, first bottom, second
            // bottom.
            layout.Rows.AddRange(new CardRowBase[] { mainRow, subRow, bottomRow1, bottomRow2 });
            // The sparkline row is appended last and only when visible, so the layout has five
            // rows with it and four without.
            if (sparkline.Visible)
                layout.Rows.Add(new CardSparklineRow() {
                    VerticalAlignment = CardVerticalAlignment.Center
                });
            return layout;
        }
        protected internal override CardLayoutTemplateType Type { get { return CardLayoutTemplateType.Compact; }}
        /// <summary>
        /// These overrides hand the 125 and 150 width defaults to the base class.
        /// </summary>
        protected override int DefaultMinimumWidth { get { return DefaultMinWidth; }}
        protected override int? DefaultMaximumWidth { get { return DefaultMaxWidth; }}

        /// <summary>
        /// Returns a new template with default slot settings; this instance's slots are not copied.
        /// </summary>
        protected internal override CardLayoutTemplate CreateInstance() {
            return new CardCompactLayoutTemplate();
        }
        /// <summary>
        /// The base part is written first, then each slot under its own child name. LoadFromXml
        /// reads in the same order, and both lists must cover the same slots with the same names.
        /// </summary>
        protected internal override void SaveToXml(XElement element) {
            base.SaveToXml(element);
            mainValue.SaveToXml(element, xmlMainValue);
            subValue.SaveToXml(element, xmlSubValue);
            bottomValue.SaveToXml(element, xmlBottomValue);
            bottomSubValue1.SaveToXml(element, xmlBottomSubValue1);
            bottomSubValue2.SaveToXml(element, xmlBottomSubValue2);
            deltaIndicator.SaveToXml(element, xmlDeltaIndicator);
            sparkline.SaveToXml(element, xmlSparkline);
        }
        /// <summary>
        /// Restores base state before the slots, mirroring SaveToXml.
        /// </summary>
        protected internal override void LoadFromXml(XElement element) {
            base.LoadFromXml(element);
            mainValue.LoadFromXml(element, xmlMainValue);
            subValue.LoadFromXml(element, xmlSubValue);
            bottomValue.LoadFromXml(element, xmlBottomValue);
            bottomSubValue1.LoadFromXml(element, xmlBottomSubValue1);
            bottomSubValue2.LoadFromXml(element, xmlBottomSubValue2);
            deltaIndicator.LoadFromXml(element, xmlDeltaIndicator);
            sparkline.LoadFromXml(element, xmlSparkline);
        }
    }
}
