/*
 * Supplies a data store helper named GAM that defines no cursors, so cursor requests get an empty
 * array and parameter setting goes straight to the base helper.
 */
using System;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Security.API;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public  class user_bc__gam : GeneXus.Data.NTier.DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			ICursor[] cursors;
			cursors = new Cursor[0];
			return cursors;
		}

		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			// The empty definition array is static, so it is built once and shared by every
			// instance.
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

		override public string getDataStoreName( )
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
