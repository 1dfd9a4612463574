using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamexternalauthenticationgamremote : GXProcedure
	{
		public gamexternalauthenticationgamremote( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( short aP0_Mode , SdtCacheRepository aP1_CacheRepository , SdtCacheRepository_Authentication aP2_AuthenticationType , ref SdtLoginTmpParSDT aP3_LoginTmpPar , ref SdtGAMExternalAuthenticatinInputSDT aP4_GAMExternalAuthenticatinInputSDT , ref SdtValidRequiredDataParSDT aP5_ValidRequiredDataPar , ref SdtUserSDT aP6_User , ref SdtSessionSDT aP7_Session , out string aP8_RedirToURL , out SdtGAMExternalAuthenticationOutputSDT aP9_GAMExternalAuthenticationOutput , out GXBaseCollection<SdtErrorSDT> aP10_Errors )
		{
			if ( aP0_Mode != 3 )
			{
				throw new NotImplementedException( "gamexternalauthenticationgamremote mode " + aP0_Mode );
			}
			gamexternalauthenticationexchange AV8Exchange = new gamexternalauthenticationexchange( context);
			// The remote server answers the code, or an encrypted key whose plain text holds it.
			string AV9Code = aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Parm_accesscode;
			if ( String.IsNullOrEmpty( StringUtil.RTrim( AV9Code)) )
			{
				AV9Code = AV8Exchange.Member( Decrypt64( aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key, aP2_AuthenticationType.gxTpr_Gamremote.gxTpr_Remoteserverkey), "code");
			}
			AV8Exchange.execute( aP2_AuthenticationType, aP3_LoginTmpPar, "code", AV9Code, "", "guid", 273, ref aP6_User, out aP8_RedirToURL, out aP9_GAMExternalAuthenticationOutput, out aP10_Errors);
		}
	}
}
