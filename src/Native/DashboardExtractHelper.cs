using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.Data;

namespace DevExpress.DashboardCommon.Native {
	public static class ExtractDataSourceHelper {
		public static void EnsureDataFieldsCollectionNotEmpty(string[] dataFields) {
			throw new NotImplementedException();
		}
	}
	public static class DashboardExtractHelper {
		public static void Create(IDataReader reader, string fileName, ExtractCreationContext context) {
			throw new NotImplementedException();
		}
	}
	public class ExtractCreationContext {
	}
	public class CreateFileStorageContext {
		public string[] DataFields { get { throw new NotImplementedException(); } }
		public IEnumerable<IParameter> Parameters { get { throw new NotImplementedException(); } }
		public ExtractCreationContext ExtractCreationContext { get { throw new NotImplementedException(); } }
		public int GetReaderNumberOfRows() {
			throw new NotImplementedException();
		}
	}
}
