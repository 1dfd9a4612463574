/*
 * Provides an empty data-store helper for the "GAM" store: it defines no cursors, reads no
 * results, and hands parameter setting to the base class.
 */
using System;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
namespace GeneXus.Security.API {
   public class userrepository_bc__gam : GeneXus.Data.NTier.DataStoreHelperBase, IDataStoreHelper {

      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         // The array is empty, so callers get no cursors to open.
         ICursor[] cursors = new ICursor[0];
         return cursors;
      }

      private void cursorDefinitions( )
      {
         if ( def == null )
         {
            // Because def is static, this empty array is built once and shared by every instance.
            def = new CursorDef[0];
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

      private static CursorDef[] def ;
      /// <summary>
      /// This is an explicit interface implementation, so it can only be called through an
      /// IDataStoreHelper reference.
      /// </summary>
      void IDataStoreHelper.setParameters( int cursor ,
                                           IFieldSetter rslt ,
                                           Object[] parms )
      {
         base.setParameters(cursor, rslt, parms);
      }

   }

}
