using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamupdateorcreateuseringam : GXProcedure
	{
		public gamupdateorcreateuseringam( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , bool aP1_isExternal , string aP2_UserName , bool aP3_UserExist , bool aP4_UserIsDlt , SdtCacheRepository_Authentication aP5_AuthenticationType , bool aP6_isImpersonate , string aP7_AuthenticationTypeName , SdtGAMExternalAuthenticationOutputSDT aP8_GAMExternalAuthenticationOutput , ref SdtValidRequiredDataParSDT aP9_ValidRequiredDataPar , ref string aP10_UserGUID , ref SdtUserSDT aP11_User , out bool aP12_isUserOK , out bool aP13_UserDataReqComplete , out SdtGAMAuthenticationUserExecuteEventsSDT aP14_GAMAuthenticationUserExecuteEventsSDT , out GXBaseCollection<SdtErrorSDT> aP15_Errors )
		{
			throw new NotImplementedException( "gamupdateorcreateuseringam" );
		}
	}
}
