/*
 * Data store helper for the GAM store with no cursors: getCursors hands back an empty array,
 * getResults does nothing, and setParameters defers to the base class.
 */
using System;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
namespace GeneXus.Security.API
{
	public class gamexternalauthenticationinput__gam : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new ICursor[0] ;
		}

		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			// Being static, def is built once, on the first call, and shared by all instances.
			if ( def == null )
			{
				def = new CursorDef[0] ;
			}
		}

		public void getResults( int cursor ,
		                        IFieldGetter rslt ,
		                        Object[] buf )
		{
		}

		public override string getDataStoreName( )
		{
			return "GAM";
		}

		void IDataStoreHelper.setParameters( int cursor ,
		                                     IFieldSetter rslt ,
		                                     Object[] parms )
		{
			base.setParameters( cursor, rslt, parms) ;
		}

	}

}
