namespace DevExpress.DashboardCommon {
    using System;
    using DevExpress.DataAccess.Native;

    /// <summary>
    /// A collection names a data source through its Name, the caption, whose changes CaptionChanged
    /// reports.
    /// </summary>
    public partial class DashboardFederationDataSource : INameContainer {
        event EventHandler INameContainer.NameChanged {
            add { CaptionChanged += value; }
            remove { CaptionChanged -= value; }
        }
    }
}
