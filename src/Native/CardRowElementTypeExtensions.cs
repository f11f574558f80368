global using CardRowDataElementType = DevExpress.DashboardCommon.ViewModel.CardRowElementType;

namespace DevExpress.DashboardCommon.Native {
	public static class CardRowElementTypeExtensions {
		/// <summary>
		/// True for the absolute and percent variations, which the viewer colours by delta state.
		/// </summary>
		public static bool IsDeltaVariation(this CardRowDataElementType valueType) {
			return valueType == CardRowDataElementType.AbsoluteVariation || valueType == CardRowDataElementType.PercentVariation;
		}
	}
}
