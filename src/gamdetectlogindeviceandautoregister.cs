using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamdetectlogindeviceandautoregister : GXProcedure
	{
		public gamdetectlogindeviceandautoregister( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtSessionSDT aP1_Session , ref SdtUserSDT aP2_User , out string aP3_UserGUID , out bool aP4_UserExist )
		{
			throw new NotImplementedException( "gamdetectlogindeviceandautoregister" );
		}
	}
}
