/*
 * Looks up the checked session's user and reports whether that user was found as an
 * auto-registered one.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamdetectlogindeviceandautoregister : GXProcedure
	{
		public gamdetectlogindeviceandautoregister( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtSessionSDT aP1_Session , ref SdtUserSDT aP2_User , out string aP3_UserGUID , out bool aP4_UserExist )
		{
			// The auto-registered device user of the checked session is taken over by this login.
			aP3_UserGUID = "";
			aP4_UserExist = false;
			SdtUserSDT AV8User = new SdtUserSDT( context);
			// All three must hold, checked left to right: the token is not blank, user_bc's Load
			// returns true for the session user's GUID, and the loaded user is auto-registered.
			// Otherwise the outputs stay empty and false, and aP2_User is untouched.
			if ( ! String.IsNullOrEmpty( StringUtil.RTrim( aP1_Session.gxTpr_Token)) && new user_bc( context).Load( aP1_Session.gxTpr_User.gxTpr_Guid, AV8User) && AV8User.gxTpr_Isautoregistereduser )
			{
				aP3_UserGUID = AV8User.gxTpr_Guid;
				aP2_User.gxTpr_Guid = aP3_UserGUID;
				aP4_UserExist = true;
			}
		}

	}

}
