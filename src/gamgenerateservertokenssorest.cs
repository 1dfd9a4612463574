using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgenerateservertokenssorest : GXProcedure
	{
		public gamgenerateservertokenssorest( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtGAMGenerateSSORestToken_SDT aP1_GAMGenerateSSORestToken_SDT , out string aP2_TokenSSORest )
		{
			throw new NotImplementedException( "gamgenerateservertokenssorest" );
		}
	}
}
