/*
 * Data store helper for the store named GAM that has no cursors: it builds empty cursor and
 * definition arrays, reads no results, and hands parameter setting to the base class.
 */
namespace GeneXus.Security.API {
    using System;
    using GeneXus.Data.NTier;
    using GeneXus.Data.NTier.ADO;
    public class gamsessionapi__gam : GeneXus.Data.NTier.DataStoreHelperBase, GeneXus.Data.NTier.IDataStoreHelper
    {
        private static GeneXus.Data.NTier.ADO.CursorDef[] def;
        public GeneXus.Data.NTier.ICursor[] getCursors()
        {
            cursorDefinitions();
            GeneXus.Data.NTier.ICursor[] cursors = new GeneXus.Data.NTier.ADO.Cursor[0] {};
            return cursors;
        }

        private void cursorDefinitions()
        {
            // The definition array is built once and kept in the static field for all instances.
            if (def == null)
            {
                def = new GeneXus.Data.NTier.ADO.CursorDef[0] {};
            }
         }

        /// <summary>
        /// With zero cursors defined, there are no result rows to copy into buf.
        /// </summary>
        public void getResults(int cursor, GeneXus.Data.NTier.IFieldGetter rslt, Object[] buf)
        {
        }

        public override String getDataStoreName()
        {
       return "GAM";
        }

        void GeneXus.Data.NTier.IDataStoreHelper.setParameters( int cursor ,  GeneXus.Data.NTier.IFieldSetter rslt ,  object[] parms )
        {
             base.setParameters( cursor ,  rslt ,  parms );
        }

     }

}
