using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamsessionapi : GXProcedure
	{
		public gamsessionapi( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtAPISessionParSDT aP1_APISessionPar , ref SdtSessionSDT aP2_Session , out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			throw new NotImplementedException( "gamsessionapi" );
		}
	}
}
