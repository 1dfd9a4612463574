using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamsearchuserbyexternalidemail : GXProcedure
	{
		public gamsearchuserbyexternalidemail( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , ref SdtUserSDT aP1_User , string aP2_AuthenticationType , string aP3_AuthenticationTypeName , bool aP4_isImpersonate , ref string aP5_ImpersonateName , out string aP6_UserGUID , out bool aP7_UserExist , out GXBaseCollection<SdtErrorSDT> aP8_Errors )
		{
			throw new NotImplementedException( "gamsearchuserbyexternalidemail" );
		}
	}
}
