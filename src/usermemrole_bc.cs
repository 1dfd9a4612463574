/*
 * Holds one user-to-role link and saves it in the gamdata store under UserMemRole, keyed by user
 * GUID and role id joined with a dash.
 */
using System;
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class usermemrole_bc : GxUserType
	{
		public usermemrole_bc( IGxContext context )
		{
			pr_gam = new DataStoreProvider( context, new usermemrole_bc__gam( ), new object[0][]);
		}

		[DataMember( Name = "Userguid" )] public string gxTpr_Userguid { get; set; } = "";
		[DataMember( Name = "Roleid" )] public long gxTpr_Roleid { get; set; }
		public void Save( )
		{
			// For example, role 5 gives the key GUID-5, so saving the same pairing twice uses the
			// same key.
			gamdata.Write( "UserMemRole", gxTpr_Userguid + "-" + gxTpr_Roleid.ToString( ), this);
		}

		private IDataStoreProvider pr_gam ;
	}

}
