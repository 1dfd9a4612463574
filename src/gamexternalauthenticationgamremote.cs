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
			aP8_RedirToURL = "";
			aP9_GAMExternalAuthenticationOutput = new SdtGAMExternalAuthenticationOutputSDT( context);
			aP10_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			if ( aP0_Mode == 2 )
			{
				// This server is the identity provider: the client's request waits in the web session
				// while the user logs in on the repository's login page.
				SdtLoginGAMRemoteSDT AV10LoginGAMRemote = new SdtLoginGAMRemoteSDT( context);
				AV10LoginGAMRemote.gxTpr_Applicationid = aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Application.gxTpr_Id;
				AV10LoginGAMRemote.gxTpr_State = aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state;
				new gamwebsessiongamremoteapi( context).execute( "set", ref AV10LoginGAMRemote);
				aP8_RedirToURL = aP1_CacheRepository.gxTpr_Loginurl + "?state=" + System.Net.WebUtility.UrlEncode( aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state);
				return;
			}
			if ( aP0_Mode == 9 )
			{
				// Sign-out: a server client names this server's session token; otherwise the token is
				// the one a remote server gave the sessions opened here.
				new gamendsessionsbytoken( context).execute( aP1_CacheRepository, aP1_CacheRepository.gxTpr_Id, aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token, "*", "", "E", DateTimeUtil.Now( context), aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Parm_isserverip == 0);
				aP8_RedirToURL = aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi + "?state=" + System.Net.WebUtility.UrlEncode( aP4_GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state);
				return;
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
