using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamexecuteeventrepositoryloginfailed : GXProcedure
	{
		public gamexecuteeventrepositoryloginfailed( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , string aP1_UserName , SdtLoginTmpParSDT aP2_LoginTmpPar , SdtSessionSDT aP3_Session , GXBaseCollection<SdtErrorSDT> aP4_Errors , out GXBaseCollection<SdtErrorSDT> aP5_LoginFailedErrors )
		{
			throw new NotImplementedException( "gamexecuteeventrepositoryloginfailed" );
		}
	}
}
