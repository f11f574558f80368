// Stand-ins for outside types that the data service contracts and the federation only name in
// signatures (DevExpress.Data, DevExpress.DataAccess, DevExpress.DataProcessing,
// DevExpress.XtraPrinting): no line calls a member of them.
namespace DevExpress.Data.Utils {
	public interface IErrorHandler {
	}
}
namespace DevExpress.Data.PivotGrid {
	public interface IPivotGridDataSource {
	}
}
namespace DevExpress.DataAccess {
	public class ConnectionErrorEventArgs : System.EventArgs {
	}
}
namespace DevExpress.DataAccess.ConnectionParameters {
	public abstract class DataConnectionParametersBase {
	}
}
namespace DevExpress.DataAccess.Excel {
	public class BeforeFillEventArgs : System.EventArgs {
	}
}
namespace DevExpress.DataAccess.EntityFramework {
	public class BeforeLoadCustomAssemblyEventArgs : System.EventArgs {
	}
}
namespace DevExpress.DataAccess.Sql {
	public interface IDBSchemaProviderEx {
	}
}
namespace DevExpress.DataAccess.Wizard.Services {
	public interface IConnectionStringsService {
	}
	public interface IWaitFormActivator {
	}
}
namespace DevExpress.DataAccess.Native.Data {
	public interface IDataDirectoryPatchingService {
	}
}
namespace DevExpress.DataProcessing {
	public interface ICalculatedFieldsExpressionsProvider {
	}
}
namespace DevExpress.XtraPrinting {
	public interface IPrintable {
	}
}
namespace DevExpress.XtraPrinting.Native {
	public interface IReportHolder {
	}
}
