using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamlogintmpapi : GXProcedure
	{
		public gamlogintmpapi( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_Mode , ref SdtCacheRepository aP1_CacheRepository , ref SdtLoginTmpParSDT aP2_LoginTmpPar , out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			throw new NotImplementedException( "gamlogintmpapi" );
		}
	}
}
