/*
 * Loads and saves users in the gamdata store under User, keyed by GUID. Load reports whether a
 * record was read, and Save writes the user under its own GUID.
 */
using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class user_bc
	{
		public user_bc( IGxContext context )
		{
			pr_gam = new DataStoreProvider( context, new user_bc__gam( ), new object[0][]);
		}

		public bool Load( string aP0_UserGUID ,
		                  SdtUserSDT aP1_User )
		{
			return gamdata.Read( "User", aP0_UserGUID, aP1_User);
		}

		public void Save( SdtUserSDT aP0_User )
		{
			gamdata.Write( "User", aP0_User.gxTpr_Guid, aP0_User);
		}

		private IDataStoreProvider pr_gam ;
	}

}
