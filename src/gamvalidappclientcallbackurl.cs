using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamvalidappclientcallbackurl : GXProcedure
	{
		public gamvalidappclientcallbackurl( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtApplicationSDT aP1_Application , string aP2_RedirectURI , out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			throw new NotImplementedException( "gamvalidappclientcallbackurl" );
		}
	}
}
