using System.Xml.Linq;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// Base of the card layout templates: the width range of a card, and the settings a card item
	/// saves, restores into a template of the same kind, and copies.
	/// </summary>
	public abstract class CardLayoutTemplate {
		const string xmlMinWidth = "MinWidth";
		const string xmlMaxWidth = "MaxWidth";
		const int DefaultMinWidth = 200;

		protected CardLayoutTemplate() {
			MinWidth = DefaultMinimumWidth;
			MaxWidth = DefaultMaximumWidth;
		}
		public int MinWidth { get; set; }
		/// <summary>
		/// Null means the card has no maximum width.
		/// </summary>
		public int? MaxWidth { get; set; }
		public CardLayoutTemplateType TemplateType { get { return Type; } }
		protected abstract string ClassName { get; }
		protected internal abstract CardLayoutTemplateType Type { get; }
		protected virtual int DefaultMinimumWidth { get { return DefaultMinWidth; } }
		protected virtual int? DefaultMaximumWidth { get { return null; } }

		public abstract CardLayout GetLayout();
		protected internal abstract CardLayoutTemplate CreateInstance();

		/// <summary>
		/// Writes the settings to a new element named after the template class.
		/// </summary>
		public XElement SaveSettings() {
			XElement element = new XElement(ClassName);
			SaveToXml(element);
			return element;
		}
		public void LoadSettings(XElement element) {
			LoadFromXml(element);
		}
		/// <summary>
		/// A new template of the same kind with the same settings.
		/// </summary>
		public CardLayoutTemplate Clone() {
			CardLayoutTemplate template = CreateInstance();
			template.LoadFromXml(SaveSettings());
			return template;
		}
		protected internal virtual void SaveToXml(XElement element) {
			element.Add(new XAttribute(xmlMinWidth, MinWidth));
			if(MaxWidth.HasValue)
				element.Add(new XAttribute(xmlMaxWidth, MaxWidth.Value));
		}
		protected internal virtual void LoadFromXml(XElement element) {
			XAttribute minWidth = element.Attribute(xmlMinWidth);
			if(minWidth != null)
				MinWidth = (int)minWidth;
			MaxWidth = (int?)element.Attribute(xmlMaxWidth);
		}
	}
}
