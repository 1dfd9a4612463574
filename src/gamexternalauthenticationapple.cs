/*
 * Completes a login from a provider callback by passing the input's authorization code to
 * gamexternalauthenticationexchange, which makes every request and fills the user, redirect URL,
 * output and errors.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamexternalauthenticationapple : GXProcedure
	{
		public gamexternalauthenticationapple( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		/// <summary>
		/// Sets the exchange's arguments: the form field code, no OAuth verifier, the profile
		/// member sub as the external id, and error code 205 for any failure.
		/// </summary>
		public void execute( short aP0_Mode , SdtCacheRepository aP1_CacheRepository , SdtCacheRepository_Authentication aP2_AuthenticationType , ref SdtLoginTmpParSDT aP3_LoginTmpPar , ref SdtGAMExternalAuthenticatinInputSDT aP4_GAMExternalAuthenticatinInputSDT , ref SdtValidRequiredDataParSDT aP5_ValidRequiredDataPar , ref SdtUserSDT aP6_User , ref SdtSessionSDT aP7_Session , out string aP8_RedirToURL , out SdtGAMExternalAuthenticationOutputSDT aP9_GAMExternalAuthenticationOutput , out GXBaseCollection<SdtErrorSDT> aP10_Errors )
		{
			// The code is exchanged for tokens; the id_token names the user.
			new gamexternalauthenticationexchange( context).execute( aP2_AuthenticationType, aP3_LoginTmpPar, "code", aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Parm_accesscode, "", "sub", 205, ref aP6_User, out aP8_RedirToURL, out aP9_GAMExternalAuthenticationOutput, out aP10_Errors);
		}
	}
}
