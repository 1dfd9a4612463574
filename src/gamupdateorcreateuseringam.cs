/*
 * Brings a signed-in user into storage. For a known user it loads the stored record by GUID and
 * merges the login's data into it. For a new user it keeps the passed object, gives it a fresh
 * GUID and a name, and links it to the repository and the repository's default role. Both paths
 * save the user and return it with its GUID, the event name, and whether required email is still
 * missing.
 */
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
			aP12_isUserOK = false;
			aP13_UserDataReqComplete = true;
			aP14_GAMAuthenticationUserExecuteEventsSDT = new SdtGAMAuthenticationUserExecuteEventsSDT( context);
			aP15_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			user_bc AV8User_BC = new user_bc( context);
			// For a new user the passed object itself is changed and saved, so the caller's object
			// gains the GUID and name.
			SdtUserSDT AV9User = aP11_User;
			if ( aP3_UserExist )
			{
				// The stored user takes what the login gave; an empty value keeps the stored one.
				AV9User = new SdtUserSDT( context);
				// A known user whose GUID does not load ends here with error 16 and isUserOK
				// false. Nothing is saved, and the GUID and user are returned unchanged.
				if ( ! AV8User_BC.Load( aP10_UserGUID, AV9User) )
				{
					SdtErrorSDT AV10Error = new SdtErrorSDT( context);
					AV10Error.gxTpr_Code = 16;
					AV10Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, 16);
					aP15_Errors.Add( AV10Error, 0);
					return;
				}
				// These flags and dates are copied from the login every time, even at their
				// defaults, unlike the text fields below.
				AV9User.gxTpr_Namespace = aP11_User.gxTpr_Namespace;
				AV9User.gxTpr_Authenticationtypename = aP11_User.gxTpr_Authenticationtypename;
				AV9User.gxTpr_Isdeleted = aP11_User.gxTpr_Isdeleted;
				AV9User.gxTpr_Isactive = aP11_User.gxTpr_Isactive;
				AV9User.gxTpr_Isautoregistereduser = aP11_User.gxTpr_Isautoregistereduser;
				AV9User.gxTpr_Dontreceiveinformation = aP11_User.gxTpr_Dontreceiveinformation;
				AV9User.gxTpr_Cannotchangepassword = aP11_User.gxTpr_Cannotchangepassword;
				AV9User.gxTpr_Mustchangepassword = aP11_User.gxTpr_Mustchangepassword;
				AV9User.gxTpr_Passwordneverexpires = aP11_User.gxTpr_Passwordneverexpires;
				AV9User.gxTpr_Datelastchangepassword = aP11_User.gxTpr_Datelastchangepassword;
				// For example, an empty email from the provider keeps the stored address, while
				// any non-empty one replaces it.
				AV9User.gxTpr_Email = ( String.IsNullOrEmpty( StringUtil.RTrim( aP11_User.gxTpr_Email)) ? AV9User.gxTpr_Email : aP11_User.gxTpr_Email );
				AV9User.gxTpr_Externalid = ( String.IsNullOrEmpty( StringUtil.RTrim( aP11_User.gxTpr_Externalid)) ? AV9User.gxTpr_Externalid : aP11_User.gxTpr_Externalid );
				AV9User.gxTpr_Firstname = ( String.IsNullOrEmpty( StringUtil.RTrim( aP11_User.gxTpr_Firstname)) ? AV9User.gxTpr_Firstname : aP11_User.gxTpr_Firstname );
				AV9User.gxTpr_Lastname = ( String.IsNullOrEmpty( StringUtil.RTrim( aP11_User.gxTpr_Lastname)) ? AV9User.gxTpr_Lastname : aP11_User.gxTpr_Lastname );
				aP14_GAMAuthenticationUserExecuteEventsSDT.gxTpr_Event = "user-update";
			}
			else
			{
				// The name falls back to the email and then to the external id. If all three are
				// empty, the name stays empty.
				AV9User.gxTpr_Guid = Guid.NewGuid( ).ToString( );
				AV9User.gxTpr_Name = StringUtil.Trim( aP2_UserName);
				if ( String.IsNullOrEmpty( AV9User.gxTpr_Name) )
				{
					AV9User.gxTpr_Name = ( String.IsNullOrEmpty( StringUtil.RTrim( AV9User.gxTpr_Email)) ? AV9User.gxTpr_Externalid : AV9User.gxTpr_Email );
				}
				aP14_GAMAuthenticationUserExecuteEventsSDT.gxTpr_Event = "user-insert";
			}
			// Missing required data does not stop the login: the caller opens a DATACOMPLETE session.
			if ( aP0_CacheRepository.gxTpr_Requiredemail && String.IsNullOrEmpty( StringUtil.RTrim( AV9User.gxTpr_Email)) )
			{
				// Only email is checked here. The flag is set on the caller's parameter object but
				// never cleared.
				aP9_ValidRequiredDataPar.gxTpr_Requiredemail = true;
				aP13_UserDataReqComplete = false;
			}
			// Save runs even when required data is missing, so the user is stored before the data
			// is completed.
			AV8User_BC.Save( AV9User);
			if ( ! aP3_UserExist )
			{
				// Link records are made only on insert, so an update adds no second repository
				// link or role. Their keys are GUID-repositoryid and GUID-roleid.
				userrepository_bc AV11UserRepository = new userrepository_bc( context);
				AV11UserRepository.gxTpr_Userguid = AV9User.gxTpr_Guid;
				AV11UserRepository.gxTpr_Repositoryid = aP0_CacheRepository.gxTpr_Id;
				AV11UserRepository.Save( );
				usermemrole_bc AV12UserMemRole = new usermemrole_bc( context);
				AV12UserMemRole.gxTpr_Userguid = AV9User.gxTpr_Guid;
				AV12UserMemRole.gxTpr_Roleid = aP0_CacheRepository.gxTpr_Defaultroleid;
				AV12UserMemRole.Save( );
			}
			aP10_UserGUID = AV9User.gxTpr_Guid;
			aP11_User = AV9User;
			// Errors are added only on the early return above, so reaching this line always gives
			// true.
			aP12_isUserOK = ( aP15_Errors.Count == 0 );
		}

	}

}
