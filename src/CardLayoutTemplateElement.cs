/*
 * Saves and loads card template elements as XML. The internal pair wraps each element in a child
 * element whose name the caller gives. The protected virtual pair writes and reads that child's
 * attributes, so a subclass extends it by calling base first and then handling its own attributes.
 * A data element adds its value type and dimension index to the Visible flag.
 */
using System;
using System.Xml.Linq;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// One element of a card template. Each element is saved as a child element under its own name.
	/// </summary>
	public class CardLayoutTemplateElement {
		const string xmlVisible = "Visible";

		public bool Visible { get; set; } = true;
		internal CardLayoutTemplate Context { get; set; }

		internal void SaveToXml(XElement element, string name) {
			XElement elementXml = new XElement(name);
			SaveToXml(elementXml);
			element.Add(elementXml);
		}
		/// <summary>
		/// An element missing from the XML keeps its current settings.
		/// </summary>
		internal void LoadFromXml(XElement element, string name) {
			XElement elementXml = element.Element(name);
			if(elementXml != null)
				LoadFromXml(elementXml);
		}
		protected virtual void SaveToXml(XElement element) {
			element.Add(new XAttribute(xmlVisible, Visible));
		}
		protected virtual void LoadFromXml(XElement element) {
			XAttribute visible = element.Attribute(xmlVisible);
			// An absent attribute leaves the property at its current value, which is true for a
			// new element.
			if(visible != null)
				Visible = (bool)visible;
		}
	}
	public class CardLayoutTemplateDataElement : CardLayoutTemplateElement {
		const string xmlValueType = "ValueType";
		const string xmlDimensionIndex = "DimensionIndex";

		public CardRowDataElementType ValueType { get; set; }
		public int DimensionIndex { get; set; }

		protected override void SaveToXml(XElement element) {
			base.SaveToXml(element);
			element.Add(new XAttribute(xmlValueType, ValueType));
			element.Add(new XAttribute(xmlDimensionIndex, DimensionIndex));
		}
		protected override void LoadFromXml(XElement element) {
			base.LoadFromXml(element);
			XAttribute valueType = element.Attribute(xmlValueType);
			// Enum.Parse takes the enum name that XAttribute wrote from the value's ToString, and
			// an unknown name throws.
			if(valueType != null)
				ValueType = (CardRowDataElementType)Enum.Parse(typeof(CardRowDataElementType), valueType.Value);
			XAttribute dimensionIndex = element.Attribute(xmlDimensionIndex);
			if(dimensionIndex != null)
				DimensionIndex = (int)dimensionIndex;
		}
	}
}
