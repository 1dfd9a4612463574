using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetapplicationbyclientid : GXProcedure
	{
		public gamgetapplicationbyclientid( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , string aP1_ClientId , out SdtApplicationSDT aP2_Application , out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			throw new NotImplementedException( "gamgetapplicationbyclientid" );
		}
	}
}
