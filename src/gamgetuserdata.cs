using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetuserdata : GXProcedure
	{
		public gamgetuserdata( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , string aP1_UserGUID , SdtGAMGetUserDataValid_SDT aP2_GAMGetUserDataValid_SDT , ref SdtUserSDT aP3_User , out GXBaseCollection<SdtErrorSDT> aP4_Errors )
		{
			throw new NotImplementedException( "gamgetuserdata" );
		}
	}
}
