using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamvalidrepositoryauthenticationtype : GXProcedure
	{
		public gamvalidrepositoryauthenticationtype( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , bool aP1_isMaster , out string aP2_MasterAuthRepositoryGUID , ref string aP3_AuthenticationTypeName , out SdtCacheRepository_Authentication aP4_AuthenticationType , out bool aP5_isValid )
		{
			throw new NotImplementedException( "gamvalidrepositoryauthenticationtype" );
		}
	}
}
