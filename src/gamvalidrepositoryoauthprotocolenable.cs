using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamvalidrepositoryoauthprotocolenable : GXProcedure
	{
		public gamvalidrepositoryoauthprotocolenable( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , short aP1_Protocol , out GXBaseCollection<SdtErrorSDT> aP2_Errors )
		{
			throw new NotImplementedException( "gamvalidrepositoryoauthprotocolenable" );
		}
	}
}
