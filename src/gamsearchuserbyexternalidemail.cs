/*
 * Looks up a stored user for an external login by scanning every key in gamdata's User section: an
 * external id match ends the search, and otherwise the first email match is used. A found GUID is
 * written into aP1_User and flagged as existing; with no match the GUID is empty and aP1_User is
 * unchanged.
 */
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
			// Among the users of the repository's namespace kept under aP5_ImpersonateName (the
			// impersonated type's name, else the login's): the external id wins over the email.
			aP6_UserGUID = "";
			aP7_UserExist = false;
			aP8_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			string AV8ByEmail = "";
			user_bc AV9User_BC = new user_bc( context);
			GxSimpleCollection<string> AV10Keys = gamdata.Keys( "User");
			for ( int AV11i = 1 ; AV11i <= AV10Keys.Count ; AV11i++ )
			{
				SdtUserSDT AV12User = new SdtUserSDT( context);
				// Skipped are keys that fail to load, deleted users, and users whose namespace or
				// authentication type name differs from the trimmed repository namespace or
				// aP5_ImpersonateName.
				if ( AV9User_BC.Load( AV10Keys.GetString( AV11i), AV12User) && ! AV12User.gxTpr_Isdeleted && ( StringUtil.StrCmp( AV12User.gxTpr_Namespace, StringUtil.Trim( aP0_CacheRepository.gxTpr_Namespace)) == 0 ) && ( StringUtil.StrCmp( AV12User.gxTpr_Authenticationtypename, StringUtil.Trim( aP5_ImpersonateName)) == 0 ) )
				{
					// A blank external id never matches, so then only the email can find the user.
					if ( ! String.IsNullOrEmpty( StringUtil.RTrim( aP1_User.gxTpr_Externalid)) && ( StringUtil.StrCmp( AV12User.gxTpr_Externalid, aP1_User.gxTpr_Externalid) == 0 ) )
					{
						aP6_UserGUID = AV12User.gxTpr_Guid;
						break;
					}
					// Only the first email match is kept: if users A and then B share the email,
					// A's GUID is used unless some later user matches the external id.
					if ( String.IsNullOrEmpty( AV8ByEmail) && ! String.IsNullOrEmpty( StringUtil.RTrim( aP1_User.gxTpr_Email)) && ( StringUtil.StrCmp( AV12User.gxTpr_Email, aP1_User.gxTpr_Email) == 0 ) )
					{
						AV8ByEmail = AV12User.gxTpr_Guid;
					}
				}
			}
			if ( String.IsNullOrEmpty( aP6_UserGUID) )
			{
				aP6_UserGUID = AV8ByEmail;
			}
			if ( ! String.IsNullOrEmpty( aP6_UserGUID) )
			{
				aP1_User.gxTpr_Guid = aP6_UserGUID;
				aP7_UserExist = true;
			}
		}

	}

}
