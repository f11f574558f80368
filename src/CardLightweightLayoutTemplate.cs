/*
 * Describes a lightweight card with centered content: three data slots, plus a delta indicator and
 * a sparkline that both start hidden. The constructor links each slot back to the template.
 * GetLayout turns the current slot settings into three fixed rows and an optional sparkline row.
 * After the base class, SaveToXml and LoadFromXml persist the slots under fixed child names.
 */
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.Printing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace DevExpress.DashboardCommon {
    /// <summary>
    /// Card template that centers every element, with a large actual value on top and title and
    /// subtitle beneath it.
    /// </summary>
    public class CardLightweightLayoutTemplate : CardLayoutTemplate {
        protected override string ClassName { get { return Name; }}
        /// <summary>
        /// Child names shared by SaveToXml and LoadFromXml; renaming a constant leaves data saved
        /// under the old name unread for that slot.
        /// </summary>
        const string xmlMainValue = "MainValue";
        const string xmlSubValue = "SubValue";
        const string xmlBottomValue = "BottomValue";
        const string xmlDeltaIndicator = "DeltaIndicator";
        const string xmlSparkline = "Sparkline";

        const string Name = "CardLightweightLayoutTemplate";
        /// <summary>
        /// Widths run from 100 to 150, a lower minimum than the compact template's 125.
        /// </summary>
        const int DefaultMinWidth = 100;
        const int DefaultMaxWidth = 150;

        /// <summary>
        /// The properties return the field instances, so designer edits change the same slots that
        /// GetLayout reads.
        /// </summary>
        [DevExpressDashboardCoreLocalizedDescription("CardLightweightLayoutTemplateMainValue"),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CardLayoutTemplateDataElement MainValue { get { return mainValue; }}

        [DevExpressDashboardCoreLocalizedDescription("CardLightweightLayoutTemplateSubValue"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement SubValue { get { return subValue; }}

        [DevExpressDashboardCoreLocalizedDescription("CardLightweightLayoutTemplateBottomValue"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateDataElement BottomValue { get { return bottomValue; }}

        [DevExpressDashboardCoreLocalizedDescription("CardLightweightLayoutTemplateDeltaIndicator"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateElement DeltaIndicator { get { return deltaIndicator; }}

        [DevExpressDashboardCoreLocalizedDescription("CardLightweightLayoutTemplateSparkline"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter,DevExpress.Dashboard.v19.2.Win.Design")]
        public CardLayoutTemplateElement Sparkline { get { return sparkline; }}
        /// <summary>
        /// Defaults put the actual value in the main slot, the title in the sub slot and the
        /// subtitle in the bottom slot.
        /// </summary>
        CardLayoutTemplateDataElement mainValue = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.ActualValue,
        };
        CardLayoutTemplateDataElement subValue = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.Title,
        };
        CardLayoutTemplateDataElement bottomValue = new CardLayoutTemplateDataElement {
            ValueType = CardRowDataElementType.Subtitle,
        };
        /// <summary>
        /// Indicator and sparkline start hidden here, so a new template shows neither until its
        /// Visible is set.
        /// </summary>
        CardLayoutTemplateElement deltaIndicator = new CardLayoutTemplateElement {
            Visible = false
        };
        CardLayoutTemplateElement sparkline = new CardLayoutTemplateElement {
            Visible = false
        };
        /// <summary>
        /// Every slot is tied to this template through Context; a new slot needs the same
        /// assignment.
        /// </summary>
        public CardLightweightLayoutTemplate() {
            mainValue.Context = this;
            subValue.Context = this;
            bottomValue.Context = this;
            deltaIndicator.Context = this;
            sparkline.Context = this;
        }

        /// <summary>
        /// Builds a fresh layout on each call. The three rows are always added, even when a row's
        /// slot is hidden and the row stays empty.
        /// </summary>
        public override CardLayout GetLayout() {
            CardLayout layout = new CardLayout();
            CardRow mainRow = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Center
            };
            // The main value uses 16 points. Delta variation types get the Auto foreground color
            // and other types get Primary.
            if (mainValue.Visible) {
                mainRow.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    DimensionIndex = mainValue.DimensionIndex,
                    ValueType = mainValue.ValueType,
                    FontSize = 16,
                    PredefinedForeColor = mainValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Primary
                });
            }
            // The indicator joins the main row after the value, both centered, instead of getting
            // a row of its own.
            if (deltaIndicator.Visible) {
                mainRow.Elements.Add(new CardRowIndicatorElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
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
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    ValueType = subValue.ValueType,
                    DimensionIndex = subValue.DimensionIndex,
                    FontSize = 9,
                    PredefinedForeColor = subValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Tertiary
                });
            }

            CardRow bottomRow = new CardRow() {
                VerticalAlignment = CardVerticalAlignment.Center
            };
            // The bottom row follows the sub row's rules: 9 points, Tertiary unless the type is a
            // delta variation.
            if (bottomValue.Visible) {
                bottomRow.Elements.Add(new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    DimensionIndex = bottomValue.DimensionIndex,
                    ValueType = bottomValue.ValueType,
                    FontSize = 9,
                    PredefinedForeColor = bottomValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Auto : CardPredefinedColor.Tertiary
                });
            }
            // Rows go in top to bottom: main, sub, bottom.
            layout.Rows.AddRange(new CardRowBase[] { mainRow, subRow, bottomRow});
            // The sparkline row is appended only when visible, giving four rows instead of three.
            if (sparkline.Visible)
                layout.Rows.Add(new CardSparklineRow() {
                    VerticalAlignment = CardVerticalAlignment.Center
                });
            return layout;
        }
        protected internal override CardLayoutTemplateType Type { get { return CardLayoutTemplateType.Lightweight; }}
        protected override int DefaultMinimumWidth { get { return DefaultMinWidth; }}
        protected override int? DefaultMaximumWidth { get { return DefaultMaxWidth; }}

        /// <summary>
        /// Returns a new template with default settings, including the hidden indicator and
        /// sparkline; this instance's slots are not copied.
        /// </summary>
        protected internal override CardLayoutTemplate CreateInstance() {
            return new CardLightweightLayoutTemplate();
        }
        /// <summary>
        /// Writes base state first, then each slot under its child name; LoadFromXml must use the
        /// same names.
        /// </summary>
        protected internal override void SaveToXml(XElement element) {
            base.SaveToXml(element);
            mainValue.SaveToXml(element, xmlMainValue);
            subValue.SaveToXml(element, xmlSubValue);
            bottomValue.SaveToXml(element, xmlBottomValue);
            deltaIndicator.SaveToXml(element, xmlDeltaIndicator);
            sparkline.SaveToXml(element, xmlSparkline);
        }
        /// <summary>
        /// Restores base state first, then the slots in the same order SaveToXml wrote them.
        /// </summary>
        protected internal override void LoadFromXml(XElement element) {
            base.LoadFromXml(element);
            mainValue.LoadFromXml(element, xmlMainValue);
            subValue.LoadFromXml(element, xmlSubValue);
            bottomValue.LoadFromXml(element, xmlBottomValue);
            deltaIndicator.LoadFromXml(element, xmlDeltaIndicator);
            sparkline.LoadFromXml(element, xmlSparkline);
        }
    }
}
