using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamauthenticationuserexecuteevents : GXProcedure
	{
		public gamauthenticationuserexecuteevents( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtUserSDT aP1_User , SdtGAMAuthenticationUserExecuteEventsSDT aP2_GAMAuthenticationUserExecuteEventsSDT )
		{
			throw new NotImplementedException( "gamauthenticationuserexecuteevents" );
		}
	}
}
