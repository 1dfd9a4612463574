using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetrepositoryandsetconnection : GXProcedure
	{
		public gamgetrepositoryandsetconnection( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( bool aP0_isMaster , ref string aP1_RepositoryGUID , out SdtCacheRepository aP2_CacheRepository , out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			throw new NotImplementedException( "gamgetrepositoryandsetconnection" );
		}
	}
}
