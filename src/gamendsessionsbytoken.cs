using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamendsessionsbytoken : GXProcedure
	{
		public gamendsessionsbytoken( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , long aP1_RepositoryId , string aP2_Token , string aP3_ParentToken , string aP4_UserGUID , string aP5_Status , DateTime aP6_EndDate , bool aP7_isExternalToken )
		{
			throw new NotImplementedException( "gamendsessionsbytoken" );
		}
	}
}
