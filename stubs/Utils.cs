// Stand-in for the outside utility library (DevExpress.Utils): the holder contract that the data
// service contracts name, and the keyboard state that the interactivity reads.
namespace DevExpress.Utils {
	public interface IHolder<T> {
	}
}
namespace DevExpress.Utils.KeyboardHandler {
	/// <summary>
	/// Stand-in for the keyboard device: the host sets which modifier keys are held; none is by
	/// default.
	/// </summary>
	public static class KeyboardHandler {
		public static bool IsControlPressed { get; set; }
		public static bool IsShiftPressed { get; set; }
	}
}
