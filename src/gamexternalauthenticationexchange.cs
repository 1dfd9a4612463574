/*
 * Carries out the server side of an external login: posts the client credentials and the callback
 * value to the token URL, keeps the returned tokens, reads a profile and copies its external id,
 * email and names into the user, or else adds one error. Each provider procedure calls it with its
 * own field, id member and error code, and Member is also called from elsewhere.
 */
using System;
using System.Text;
using System.Text.Json;
using GeneXus.Application;
using GeneXus.Http.Client;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	// The callback's exchange with a provider, for every provider kind: what came back for the tokens
	// at the token URL, then the access token for the user at the user info URL.
	public class gamexternalauthenticationexchange : GXProcedure
	{
		public gamexternalauthenticationexchange( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		/// <summary>
		/// aP2_Field names the posted variable that carries aP3_Value, and aP5_IdName names the
		/// profile member copied into the external id. The outputs are reset first, so a failure
		/// returns no redirect URL.
		/// </summary>
		public void execute( SdtCacheRepository_Authentication aP0_AuthenticationType ,
		                     SdtLoginTmpParSDT aP1_LoginTmpPar ,
		                     string aP2_Field ,
		                     string aP3_Value ,
		                     string aP4_Verifier ,
		                     string aP5_IdName ,
		                     long aP6_ErrorCode ,
		                     ref SdtUserSDT aP7_User ,
		                     out string aP8_RedirToURL ,
		                     out SdtGAMExternalAuthenticationOutputSDT aP9_Output ,
		                     out GXBaseCollection<SdtErrorSDT> aP10_Errors )
		{
			aP8_RedirToURL = "";
			aP9_Output = new SdtGAMExternalAuthenticationOutputSDT( context);
			aP10_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			GxHttpClient AV8HttpClient = new GxHttpClient( );
			AV8HttpClient.AddVariable( "client_id", aP0_AuthenticationType.gxTpr_Clientid);
			AV8HttpClient.AddVariable( "client_secret", aP0_AuthenticationType.gxTpr_Clientsecret);
			// Only a code exchange adds grant_type=authorization_code; a token or oauth_token
			// field is posted with the credentials alone.
			if ( StringUtil.StrCmp( aP2_Field, "code") == 0 )
			{
				AV8HttpClient.AddVariable( "grant_type", "authorization_code");
			}
			AV8HttpClient.AddVariable( aP2_Field, aP3_Value);
			if ( ! String.IsNullOrEmpty( StringUtil.RTrim( aP4_Verifier)) )
			{
				AV8HttpClient.AddVariable( "oauth_verifier", aP4_Verifier);
			}
			AV8HttpClient.Execute( "POST", aP0_AuthenticationType.gxTpr_Tokenurl);
			string AV9Response = AV8HttpClient.ToString( );
			// The Twitter form answers the user itself, and Apple's id_token carries it: only the
			// other kinds ask the user info URL.
			if ( ( AV8HttpClient.StatusCode == 200 ) && ( StringUtil.StrCmp( aP0_AuthenticationType.gxTpr_Type, "Twitter") == 0 ) )
			{
				aP9_Output.gxTpr_Access_token = Member( AV9Response, "oauth_token");
			}
			else if ( AV8HttpClient.StatusCode == 200 )
			{
				aP9_Output.gxTpr_Access_token = Member( AV9Response, "access_token");
				aP9_Output.gxTpr_Refresh_token = Member( AV9Response, "refresh_token");
				// A JSON number such as 3600 comes back from Member as the raw text 3600 and is
				// parsed here.
				aP9_Output.gxTpr_Expires_in = (long)(NumberUtil.Val( Member( AV9Response, "expires_in"), "."));
				aP9_Output.gxTpr_Id_token = Member( AV9Response, "id_token");
				aP9_Output.gxTpr_Scope = Member( AV9Response, "scope");
				// AppleID makes no second request, so the status test below still sees the token
				// call's 200 and reads the id_token payload.
				if ( StringUtil.StrCmp( aP0_AuthenticationType.gxTpr_Type, "AppleID") == 0 )
				{
					AV9Response = Payload( aP9_Output.gxTpr_Id_token);
				}
				else
				{
					// A fresh client, so the GET carries none of the posted form variables.
					AV8HttpClient = new GxHttpClient( );
					AV8HttpClient.AddHeader( "Authorization", "Bearer " + aP9_Output.gxTpr_Access_token);
					AV8HttpClient.Execute( "GET", aP0_AuthenticationType.gxTpr_Userinfourl);
					AV9Response = AV8HttpClient.ToString( );
				}
			}
			// This is the status of the last request: the token POST if it failed or if no user
			// info call followed, else the user info GET, whose answer then also feeds the error
			// text.
			if ( AV8HttpClient.StatusCode == 200 )
			{
				aP7_User.gxTpr_Externalid = Member( AV9Response, aP5_IdName);
				// Lower-cased here; gamsearchuserbyexternalidemail compares emails without
				// changing their case.
				aP7_User.gxTpr_Email = StringUtil.Lower( Member( AV9Response, "email"));
				aP7_User.gxTpr_Firstname = Member( AV9Response, "given_name");
				if ( String.IsNullOrEmpty( StringUtil.RTrim( aP7_User.gxTpr_Firstname)) )
				{
					aP7_User.gxTpr_Firstname = Member( AV9Response, "screen_name");
				}
				aP7_User.gxTpr_Lastname = Member( AV9Response, "family_name");
				SdtExternalAuthenticationResponseSDT AV10Event = new SdtExternalAuthenticationResponseSDT( context);
				AV10Event.gxTpr_Authenticationtypename = aP0_AuthenticationType.gxTpr_Name;
				AV10Event.gxTpr_Response = AV9Response;
				aP9_Output.gxTpr_Events.Add( AV10Event, 0);
				aP8_RedirToURL = aP1_LoginTmpPar.gxTpr_Fromurl;
			}
			else
			{
				// The provider's description of the failure, else its code, else its whole answer.
				string AV11ErrorDsc = Member( AV9Response, "error_description");
				if ( String.IsNullOrEmpty( StringUtil.RTrim( AV11ErrorDsc)) )
				{
					AV11ErrorDsc = Member( AV9Response, "error");
				}
				if ( String.IsNullOrEmpty( StringUtil.RTrim( AV11ErrorDsc)) )
				{
					AV11ErrorDsc = StringUtil.Trim( AV9Response);
				}
				SdtErrorSDT AV12Error = new SdtErrorSDT( context);
				AV12Error.gxTpr_Code = aP6_ErrorCode;
				// The message template for aP6_ErrorCode gets the type's description and the
				// failure text as its first two arguments.
				AV12Error.gxTpr_Message = StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, aP6_ErrorCode), aP0_AuthenticationType.gxTpr_Description, AV11ErrorDsc, "", "", "", "", "", "", "");
				aP10_Errors.Add( AV12Error, 0);
			}
		}

		// A member of a JSON answer, or a field of a form answer (name=value pairs joined by '&').
		public string Member( string aP0_Answer ,
		                      string aP1_Name )
		{
			// Trimmed only for this test: an answer opening with { is never read as a form, so
			// invalid JSON or a missing member yields an empty string.
			if ( StringUtil.StartsWith( StringUtil.Trim( aP0_Answer), "{") )
			{
				try
				{
					using JsonDocument AV8Json = JsonDocument.Parse( aP0_Answer);
					if ( AV8Json.RootElement.TryGetProperty( aP1_Name, out JsonElement AV9Value) && ( AV9Value.ValueKind != JsonValueKind.Null ) )
					{
						// Only top-level members are found; strings come back unescaped, and other
						// kinds come back as raw JSON text, such as true or an object's full
						// braces.
						return ( AV9Value.ValueKind == JsonValueKind.String ) ? AV9Value.GetString( ) : AV9Value.GetRawText( );
					}
				}
				catch ( JsonException )
				{
				}
				return "";
			}
			// The first pair whose name matches wins; with no match the result is empty.
			foreach ( string AV10Pair in GxRegex.Split( aP0_Answer, "&") )
			{
				new gamsplitparm( context).execute( AV10Pair, out GxSimpleCollection<string> AV11VarReg);
				if ( StringUtil.StrCmp( AV11VarReg.GetString( 1), aP1_Name) == 0 )
				{
					new gamurldecode( context).execute( AV11VarReg.GetString( 2), out string AV12Value);
					return AV12Value;
				}
			}
			return "";
		}

		// The payload of a JWT: its middle part, in base64url.
		string Payload( string aP0_Jwt )
		{
			// The split collection is 1-based, so item 2 is the part between the first two dots;
			// base64url's - and _ become + and /.
			string AV8Part = StringUtil.StringReplace( StringUtil.StringReplace( GxRegex.Split( aP0_Jwt, "\\.").GetString( 2), "-", "+"), "_", "/");
			try
			{
				// Padded to a multiple of four: a 10-character part gets (4-10%4)%4 = 2 '=' signs,
				// and a 12-character one gets none.
				return Encoding.UTF8.GetString( Convert.FromBase64String( AV8Part.PadRight( AV8Part.Length+(4-AV8Part.Length%4)%4, '=')));
			}
			catch ( FormatException )
			{
				return "";
			}
		}

	}

}
