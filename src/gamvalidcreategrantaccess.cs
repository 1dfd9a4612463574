/*
 * Creates the session for an OAuth grant. When the parameters ask for one access per user and
 * application, it first ends each active session of that user, application and repository. It then
 * copies the grant's fields into session parameters and has gamsessionapi.newsession store a new
 * active session with the device id and an expiry taken from the security policy. It always
 * reports success and leaves the error list empty.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamvalidcreategrantaccess : GXProcedure
	{
		public gamvalidcreategrantaccess( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtSecurityPolicySDT aP1_SecurityPolicy , ref SdtValidCreateGrantAccessParSDT aP2_ValidCreateGrantAccessParSDT , ref SdtSessionSDT aP3_Session , out bool aP4_isOK , out GXBaseCollection<SdtErrorSDT> aP5_Errors )
		{
			aP5_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			// The same instant ends the old sessions and is the base of the new expiry.
			DateTime AV8Now = DateTimeUtil.Now( context);
			if ( aP2_ValidCreateGrantAccessParSDT.gxTpr_Appcliaccessuniquebyuser )
			{
				// Only one access a user and client application: the user's active ones end.
				foreach ( string AV9Key in gamdata.Keys( "Session") )
				{
					SdtSessionSDT AV10Session = new SdtSessionSDT( context);
					if ( gamdata.Read( "Session", AV9Key, AV10Session) && ( AV10Session.gxTpr_Repositoryid == aP0_CacheRepository.gxTpr_Id ) && ( AV10Session.gxTpr_Applicationid == aP2_ValidCreateGrantAccessParSDT.gxTpr_Applicationid ) && ( StringUtil.StrCmp( AV10Session.gxTpr_User.gxTpr_Guid, aP2_ValidCreateGrantAccessParSDT.gxTpr_User.gxTpr_Guid) == 0 ) && ( StringUtil.StrCmp( AV10Session.gxTpr_Status, "A") == 0 ) )
					{
						// Ended sessions are kept with status E and an end date rather than
						// removed, so a CHKGIVTOKEN check on their token now fails its status
						// test.
						AV10Session.gxTpr_Status = "E";
						AV10Session.gxTpr_Enddate = AV8Now;
						gamdata.Write( "Session", AV9Key, AV10Session);
					}
				}
			}
			// Id token, session JSON and shared data are not copied, so the new session gets their
			// defaults.
			SdtAPISessionParSDT AV11SessionPar = new SdtAPISessionParSDT( context);
			AV11SessionPar.gxTpr_Type = aP2_ValidCreateGrantAccessParSDT.gxTpr_Sessiontype;
			AV11SessionPar.gxTpr_User = aP2_ValidCreateGrantAccessParSDT.gxTpr_User;
			AV11SessionPar.gxTpr_Applicationid = aP2_ValidCreateGrantAccessParSDT.gxTpr_Applicationid;
			AV11SessionPar.gxTpr_Authenticationtype = aP2_ValidCreateGrantAccessParSDT.gxTpr_Authenticationtype;
			AV11SessionPar.gxTpr_Authenticationtypename = aP2_ValidCreateGrantAccessParSDT.gxTpr_Authenticationtypename;
			AV11SessionPar.gxTpr_Scope = aP2_ValidCreateGrantAccessParSDT.gxTpr_Scope;
			AV11SessionPar.gxTpr_Externaltoken = aP2_ValidCreateGrantAccessParSDT.gxTpr_Externaltoken;
			AV11SessionPar.gxTpr_Externalrefreshtoken = aP2_ValidCreateGrantAccessParSDT.gxTpr_Externalrefreshtoken;
			AV11SessionPar.gxTpr_Externalexpires = aP2_ValidCreateGrantAccessParSDT.gxTpr_Externalexpires;
			// The expiry is now plus the policy's OAuth token lifetime in seconds. For example,
			// 3600 gives an expiry one hour after now.
			aP3_Session = gamsessionapi.newsession( context, aP0_CacheRepository, AV11SessionPar, aP2_ValidCreateGrantAccessParSDT.gxTpr_Deviceid, AV8Now.AddSeconds( aP1_SecurityPolicy.gxTpr_Oauthtokenexpire));
			aP4_isOK = true;
		}
	}
}
