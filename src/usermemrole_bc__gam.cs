/*
 * Serves as a data-store helper for the "GAM" store that defines no cursors: getCursors returns an
 * empty array, getResults reads nothing, and parameter setting defers to the base class.
 */
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using System;
namespace GeneXus.Security.API
{
	public class usermemrole_bc__gam : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			ICursor[] cursors = new ICursor[0];
			return cursors ;
		}

		private void cursorDefinitions( )
		{
			// Since def is static, the empty definition array is created once and shared by every
			// instance.
			if ( def == null )
			{
				def =  new CursorDef[0] ;
			}
		}

		public  void getResults( int cursor ,
	                            IFieldGetter rslt ,
	                            Object[] buf )
		{
		}

		private static CursorDef[] def;
		public override string getDataStoreName( )
		{
			return "GAM";
		}
	   void IDataStoreHelper.setParameters(int cursor, IFieldSetter rslt, Object[] parms)
	   {
	      base.setParameters(cursor, rslt, parms);
	   }
	}
}
