// Stand-in for the runtime library: data stores, data store helpers and providers.
using GeneXus.Application;

namespace GeneXus.Data
{
	public interface IGxDataStore { string Name { get; } }

	public static class DataStoreUtil
	{
		public static void LoadDataStores( IGxContext context )
		{
			context.GetDataStore( "GAM" );
			context.GetDataStore( "Default" );
		}
	}
}

namespace GeneXus.Data.NTier
{
	public interface ICursor { }
	public interface IFieldGetter { }
	public interface IFieldSetter { }

	public interface IDataStoreHelper
	{
		ICursor[] getCursors( );
		void getResults( int cursor , IFieldGetter rslt , object[] buf );
		string getDataStoreName( );
		void setParameters( int cursor , IFieldSetter rslt , object[] parms );
	}

	public abstract class DataStoreHelperBase
	{
		public abstract string getDataStoreName( );
		public virtual void setParameters( int cursor , IFieldSetter rslt , object[] parms ) { }
	}

	public interface IDataStoreProvider { string DataStoreName { get; } }

	public class DataStoreProvider : IDataStoreProvider
	{
		internal readonly IDataStoreHelper helper;
		internal readonly ICursor[] cursors;
		internal readonly IGxDataStore store;
		/// <summary>
		/// This stub only keeps the helper, its cursors and the named store. Unlike the runtime
		/// provider, it opens no connection and runs no cursor.
		/// </summary>
		public DataStoreProvider( IGxContext context , IDataStoreHelper helper , object[][] parms )
		{
			this.helper = helper;
			cursors = helper.getCursors( );
			DataStoreName = helper.getDataStoreName( );
			store = context.GetDataStore( DataStoreName );
		}
		public string DataStoreName { get; }
	}
}

namespace GeneXus.Data.NTier.ADO
{
	public class Cursor : ICursor { }
	public class CursorDef { }
}
