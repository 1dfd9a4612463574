using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class executeeventsubscriptions : GXProcedure
	{
		public executeeventsubscriptions( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtExecuteEventSubscriptions_IN aP1_ExecuteEventSubscriptions_IN , out string aP2_EventOutput , out bool aP3_isOK )
		{
			throw new NotImplementedException( "executeeventsubscriptions" );
		}
	}
}
