using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetcacheapplicationdata : GXProcedure
	{
		public gamgetcacheapplicationdata( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , long aP1_ApplicationId , string aP2_ApplicationGUID , string aP3_ClientId , ref SdtApplicationSDT aP4_Application )
		{
			throw new NotImplementedException( "gamgetcacheapplicationdata" );
		}
	}
}
