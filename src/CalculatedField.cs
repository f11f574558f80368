using System;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// A field of a data member whose values an expression computes from the member's other fields.
	/// </summary>
	public class CalculatedField {
		string name;
		string expression;
		string dataMember;

		/// <summary>
		/// Raised when the name, the expression or the data member changes.
		/// </summary>
		public event EventHandler Changed;

		public string Name {
			get { return name; }
			set { SetValue(ref name, value); }
		}
		public string Expression {
			get { return expression; }
			set { SetValue(ref expression, value); }
		}
		public string DataMember {
			get { return dataMember; }
			set { SetValue(ref dataMember, value); }
		}
		void SetValue(ref string field, string value) {
			if(field == value)
				return;
			field = value;
			if(Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
