/*
 * Serves session requests by mode. LOGIN and DATACOMPLETE build a new active session from the
 * parameters, store it and put its token in the web session under GAMSession. CHKGIVTOKEN reads a
 * stored session by access token and returns it only when it is active and belongs to the caller's
 * repository; otherwise it adds error 21. Any other mode leaves the session as passed and returns
 * an empty error list. newsession is also called by the grant validation, which passes a device id
 * and an expiry that these modes leave empty and at DateTime.MinValue.
 */
using System;
using System.Security.Cryptography;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamsessionapi : GXProcedure
	{
		public gamsessionapi( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtAPISessionParSDT aP1_APISessionPar , ref SdtSessionSDT aP2_Session , out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			pr_gam = new DataStoreProvider( context, new gamsessionapi__gam( ), new object[0][]);
			aP3_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			if ( ( StringUtil.StrCmp( aP1_APISessionPar.gxTpr_Mode, "LOGIN") == 0 ) || ( StringUtil.StrCmp( aP1_APISessionPar.gxTpr_Mode, "DATACOMPLETE") == 0 ) )
			{
				aP2_Session = newsession( context, aP0_CacheRepository, aP1_APISessionPar, "", DateTime.MinValue);
				// With the token under GAMSession, later requests in the same web session can read
				// it back, and a second login replaces the value.
				context.GetSession( ).Set( "GAMSession", aP2_Session.gxTpr_Token);
			}
			else if ( StringUtil.StrCmp( aP1_APISessionPar.gxTpr_Mode, "CHKGIVTOKEN") == 0 )
			{
				SdtSessionSDT AV8Session = new SdtSessionSDT( context);
				// The session must be active and of this repository.
				if ( gamdata.Read( "Session", aP1_APISessionPar.gxTpr_Accesstoken, AV8Session) && ( StringUtil.StrCmp( AV8Session.gxTpr_Status, "A") == 0 ) && ( AV8Session.gxTpr_Repositoryid == aP0_CacheRepository.gxTpr_Id ) )
				{
					// On success the caller's session object is replaced by the stored one. On
					// failure it is left as passed.
					aP2_Session = AV8Session;
				}
				else
				{
					SdtErrorSDT AV9Error = new SdtErrorSDT( context);
					AV9Error.gxTpr_Code = 21;
					AV9Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, 21);
					aP3_Errors.Add( AV9Error, 0);
				}
			}
		}

		// Creates and stores an active session; the OAuth grant creates its sessions here too.
		internal static SdtSessionSDT newsession( IGxContext context , SdtCacheRepository aP0_CacheRepository , SdtAPISessionParSDT aP1_APISessionPar , string aP2_DeviceId , DateTime aP3_Expires )
		{
			SdtSessionSDT AV8Session = new SdtSessionSDT( context);
			// Token and refresh token are each 32 bytes from the cryptographic random generator,
			// written as 64 uppercase hex characters.
			AV8Session.gxTpr_Token = Convert.ToHexString( RandomNumberGenerator.GetBytes( 32));
			AV8Session.gxTpr_Refreshtoken = Convert.ToHexString( RandomNumberGenerator.GetBytes( 32));
			AV8Session.gxTpr_User = aP1_APISessionPar.gxTpr_User;
			AV8Session.gxTpr_Type = aP1_APISessionPar.gxTpr_Type;
			AV8Session.gxTpr_Applicationid = aP1_APISessionPar.gxTpr_Applicationid;
			AV8Session.gxTpr_Authenticationtype = aP1_APISessionPar.gxTpr_Authenticationtype;
			AV8Session.gxTpr_Authenticationtypename = aP1_APISessionPar.gxTpr_Authenticationtypename;
			AV8Session.gxTpr_Scope = aP1_APISessionPar.gxTpr_Scope;
			AV8Session.gxTpr_Externaltoken = aP1_APISessionPar.gxTpr_Externaltoken;
			AV8Session.gxTpr_Externalrefreshtoken = aP1_APISessionPar.gxTpr_Externalrefreshtoken;
			AV8Session.gxTpr_Externalexpires = aP1_APISessionPar.gxTpr_Externalexpires;
			AV8Session.gxTpr_Idtoken = aP1_APISessionPar.gxTpr_Idtoken;
			AV8Session.gxTpr_Sessionjson = aP1_APISessionPar.gxTpr_Sessionjson;
			AV8Session.gxTpr_Shareddata = aP1_APISessionPar.gxTpr_Shareddata;
			AV8Session.gxTpr_Deviceid = aP2_DeviceId;
			AV8Session.gxTpr_Expires = aP3_Expires;
			// Status A is what the CHKGIVTOKEN check and the grant's ending of sessions test for.
			AV8Session.gxTpr_Status = "A";
			AV8Session.gxTpr_Startdate = DateTimeUtil.Now( context);
			AV8Session.gxTpr_Repositoryid = aP0_CacheRepository.gxTpr_Id;
			// The session is stored under its token, which is the key a later CHKGIVTOKEN reads it
			// by.
			gamdata.Write( "Session", AV8Session.gxTpr_Token, AV8Session);
			return AV8Session;
		}

		private IDataStoreProvider pr_gam ;
	}
}
