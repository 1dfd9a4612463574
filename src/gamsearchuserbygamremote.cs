/*
 * Looks up a stored user that matches a remotely authenticated one. It walks the stored user keys
 * in order, loads each user and takes the first whose namespace equals the repository's trimmed
 * namespace, whose authentication type name equals the trimmed impersonate name, and whose
 * external id equals the given one. On a match it returns that user's GUID, writes the GUID into
 * the passed user and reports whether the stored user is marked deleted.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamsearchuserbygamremote : GXProcedure
	{
		public gamsearchuserbygamremote( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , ref SdtUserSDT aP1_User , string aP2_AuthenticationType , string aP3_AuthenticationTypeName , bool aP4_isImpersonate , ref string aP5_ImpersonateName , out string aP6_UserGUID , out bool aP7_UserExist , out bool aP8_UserIsDlt , out GXBaseCollection<SdtErrorSDT> aP9_Errors )
		{
			// The provider puts the remote user's GUID in Externalid. Deleted users are found too.
			aP6_UserGUID = "";
			aP7_UserExist = false;
			aP8_UserIsDlt = false;
			aP9_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			// Without an external id nothing can match, so the outputs stay at not found with an
			// empty error list.
			if ( String.IsNullOrEmpty( StringUtil.RTrim( aP1_User.gxTpr_Externalid)) )
			{
				return;
			}
			user_bc AV8User_BC = new user_bc( context);
			GxSimpleCollection<string> AV9Keys = gamdata.Keys( "User");
			for ( int AV10i = 1 ; AV10i <= AV9Keys.Count ; AV10i++ )
			{
				// A fresh object each round means a failed load leaves no fields of the previous
				// user behind.
				SdtUserSDT AV11User = new SdtUserSDT( context);
				if ( AV8User_BC.Load( AV9Keys.GetString( AV10i), AV11User) && ( StringUtil.StrCmp( AV11User.gxTpr_Namespace, StringUtil.Trim( aP0_CacheRepository.gxTpr_Namespace)) == 0 ) && ( StringUtil.StrCmp( AV11User.gxTpr_Authenticationtypename, StringUtil.Trim( aP5_ImpersonateName)) == 0 ) && ( StringUtil.StrCmp( AV11User.gxTpr_Externalid, aP1_User.gxTpr_Externalid) == 0 ) )
				{
					aP6_UserGUID = AV11User.gxTpr_Guid;
					aP1_User.gxTpr_Guid = aP6_UserGUID;
					aP7_UserExist = true;
					aP8_UserIsDlt = AV11User.gxTpr_Isdeleted;
					// The first match wins, and later users with the same external id are not
					// looked at.
					break;
				}
			}
		}

	}

}
