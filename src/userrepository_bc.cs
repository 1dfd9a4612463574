/*
 * Holds one user-to-repository link and saves it in the gamdata store under UserRepository, keyed
 * by user GUID and repository id joined with a dash.
 */
using System;
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class userrepository_bc : GxUserType
	{
		public userrepository_bc( IGxContext context )
		{
			pr_gam = new DataStoreProvider( context, new userrepository_bc__gam( ), new object[0][]);
		}

		[DataMember( Name = "Userguid" )] public string gxTpr_Userguid { get; set; } = "";
		[DataMember( Name = "Repositoryid" )] public long gxTpr_Repositoryid { get; set; }
		public void Save( )
		{
			// For example, repository 2 gives the key GUID-2, so one user linked to two
			// repositories gets two keys.
			gamdata.Write( "UserRepository", gxTpr_Userguid + "-" + gxTpr_Repositoryid.ToString( ), this);
		}

		private IDataStoreProvider pr_gam ;
	}

}
