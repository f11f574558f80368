// Stand-in for the outside data library's parameter contract (DevExpress.Data).
using System;

namespace DevExpress.Data {
	public interface IParameter {
		string Name { get; }
		Type Type { get; }
	}
}
