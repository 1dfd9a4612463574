/*
 * Processes the request that returns after an external sign-in step, and the calls that ask a
 * remote server to authorize, sign out or expire a token. executePrivate splits the response text
 * into name=value parameters; when that text holds no pair, it uses the request query string
 * instead. S111 sorts the request by its first pair ('saml=', 'oauth=' or a plain callback), fills
 * one input SDT, decrypts an encrypted 'key' through S121 and restores the stored login parameters
 * and repository through S131. Then either a remote-server procedure runs directly, or S141 checks
 * the state against the stored login and hands the request to a provider procedure, followed by
 * user lookup or creation (S151), application checks (S161) and session or grant creation (S171,
 * S181). All steps share instance fields and one error list; the result is a redirect, a Location
 * header or a JSON error body.
 */
using System;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Http.Server;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	/// <summary>
	/// All request data, parsed parameters and errors live in instance fields that the subroutines
	/// read and overwrite in turn. The order of the S-routine calls therefore matters: each one
	/// expects the fields set by the ones before it.
	/// </summary>
	public class gamexternalauthenticationinput : GXProcedure
	{
		/// <summary>
		/// Standalone entry: builds its own context and loads its data stores, and sets IsMain so
		/// that cleanup also closes the connections this instance opened.
		/// </summary>
		public gamexternalauthenticationinput( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			dsGAM = context.GetDataStore("GAM");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("Modern", false);
		}

		/// <summary>
		/// Embedded entry: shares the caller's context, and IsMain stays false so that cleanup
		/// leaves the caller's connections open.
		/// </summary>
		public gamexternalauthenticationinput( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsGAM = context.GetDataStore("GAM");
			dsDefault = context.GetDataStore("Default");
		}

		/// <summary>
		/// Synchronous run: stores the raw response, resets every field in initialize and then runs
		/// the whole flow on this instance.
		/// </summary>
		public void execute( string aP0_pResponse )
		{
			this.AV77pResponse = aP0_pResponse;
			initialize();
			executePrivate();
		}

		/// <summary>
		/// Asynchronous run: a new instance with its own context receives the response, so its
		/// fields are separate from this one's. The work is queued through Submit, with
		/// executePrivateCatch as the callback.
		/// </summary>
		public void executeSubmit( string aP0_pResponse )
		{
			gamexternalauthenticationinput objgamexternalauthenticationinput;
			objgamexternalauthenticationinput = new gamexternalauthenticationinput();
			objgamexternalauthenticationinput.AV77pResponse = aP0_pResponse;
			// Copies the caller's initial configuration into the new instance's own context before
			// initialize builds the fields that depend on that context.
			objgamexternalauthenticationinput.context.SetSubmitInitialConfig(context);
			objgamexternalauthenticationinput.initialize();
			Submit( executePrivateCatch,objgamexternalauthenticationinput);
		}

		/// <summary>
		/// Callback for Submit: runs the queued instance and writes any exception to the event log
		/// before it leaves the background call.
		/// </summary>
		void executePrivateCatch( object stateInfo )
		{
			try
			{
				 ((gamexternalauthenticationinput)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{ GXUtil.SaveToEventLog( "GeneXus 18 U2 - Trunk", e);
				// Rethrows with the original stack, so the exception is logged and still reaches
				// the submit machinery.
				throw;
			}
		}

		/// <summary>
		/// Main flow: parse and validate the parameters, dispatch by the kind of request, then
		/// write the HTTP outcome, save any errors and clean up. Each stage runs even after an
		/// earlier one has failed; the error list decides what the later stages do.
		/// </summary>
		void executePrivate( )
		{
			// The general settings are read first, because no repository is loaded yet. Until S111
			// loads one, tracing depends on the general flag; later traces check the repository's
			// own flag.
			new gamgetgamgeneralsetting(context ).execute( out  AV239GAMGeneralSettingSDT) ;
			if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-==+++GAMExternalAuthenticationInput ====== START ---") ;
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput Parm:"+AV77pResponse+":") ;
				// The request object is created in initialize, so BaseURL and ScriptName describe
				// the current call.
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput FromURL:"+StringUtil.Trim( AV152HTTPRequest.BaseURL)+AV152HTTPRequest.ScriptName) ;
			}
			// The parameter is copied, so the working text can be swapped for the query string
			// without changing the value the caller passed.
			AV59Response = AV77pResponse;
			AV242GAMExternalAuthenticatinInputSDT = new SdtGAMExternalAuthenticatinInputSDT(context);
			AV49Now = DateTimeUtil.Now( context);
			// These flags are reset on every run. Later branches only switch them on, so a value
			// left over from an earlier run on the same instance would otherwise survive.
			AV101ValidRequiredData = false;
			AV97UserDataReqComplete = true;
			AV137isImpersonate = false;
			AV222isOauthError = false;
			AV177UserGUID = "";
			AV69User = new SdtUserSDT(context);
			// The web-session error store is called with the 'rem' action before parsing starts,
			// so this request begins without stored errors.
			new gamwebsessionerrorapi(context ).execute( "rem", ref  AV31ErrorsWS) ;
			AV255isParamOK = true;
			// GxRegex.Split on '&' gives one element per pair. For example,
			// 'oauth=auth&client_id=c1&state=s1' gives three elements, and element 1 is
			// 'oauth=auth'.
			AV127aParameters = GxRegex.Split(AV59Response,"&");
			// When the text is a single token with no '=', it is not treated as a parameter list.
			// The request's own query string is split instead. For example, a response of 'abc'
			// yields count 1 and StringSearch returns 0, so the query string replaces it.
			if ( ( AV127aParameters.Count <= 1 ) && ( StringUtil.StringSearch( AV59Response, "=", 1) == 0 ) )
			{
				AV59Response = AV152HTTPRequest.QueryString;
				AV127aParameters = GxRegex.Split(AV59Response,"&");
				if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
				{
					context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &Response QueryString:"+AV59Response+":") ;
				}
			}
			if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &aParameters: "+AV127aParameters.ToJSonString(false)) ;
			}
			// With one element or fewer there is no pair to parse. The state comes straight from
			// the request instead and must begin with 'APP'; any other prefix adds error 88 and
			// skips S111 completely.
			if ( AV127aParameters.Count <= 1 )
			{
				AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV152HTTPRequest.GetValue("state");
				if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "APP") != 0 )
				{
					AV255isParamOK = false;
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 88;
					AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
					AV29Errors.Add(AV27Error, 0);
				}
			}
			// S111 runs only when the parameter shape is acceptable. It loads the repository and
			// login data that every later step reads.
			if ( AV255isParamOK )
			{
				S111 ();
				if ( returnInSub )
				{
					cleanup();
					return;
				}
				// Fromurl comes from the login data that S131 restored. It is the default place to
				// return to for a sign-out that does not go through an identity provider.
				AV38GoToURL = AV226LoginTmpPar.gxTpr_Fromurl;
			}
			// With parameter errors only a log entry is written, and the dispatch below is
			// skipped. The response-writing block further down still runs and reports the first
			// error.
			if ( AV29Errors.Count > 0 )
			{
				new gamgenerategenerallog(context ).execute(  AV280Pgmname,  "Parameters Errors:"+AV29Errors.ToJSonString(false)) ;
			}
			else
			{
				// From here the repository's tracing flag is used, because S111 has loaded the
				// repository by now.
				if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
				{
					context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &isIdentityProvider: "+StringUtil.BoolToStr( AV220isIdentityProvider)) ;
					context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &AuthenticationType: "+AV19AuthenticationType.ToJSonString(false, true)) ;
				}
				// The identity-provider flag is set only by the 'oauth=' branch of S111. In that
				// case this server answers a remote client, instead of receiving a login callback.
				if ( AV220isIdentityProvider )
				{
					// The action word is taken again from the first pair. For 'oauth=signout',
					// splitting on '=' gives ['oauth','signout'], and element 2 is the action.
					AV74VarReg = GxRegex.Split(AV127aParameters.GetString(1),"=");
					AV157OAuthValue = AV74VarReg.GetString(2);
					if ( StringUtil.StrCmp(AV157OAuthValue, "auth") == 0 )
					{
						// The 'auth' action hands the whole request to the remote-server procedure
						// with mode 2. That procedure returns the redirect URL, the session and
						// the output, and its out parameter replaces the error list.
						new gamexternalauthenticationgamremote(context ).execute(  2,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV29Errors) ;
					}
					else if ( StringUtil.StrCmp(AV157OAuthValue, "signout") == 0 )
					{
						// The 'signout' action uses the same remote-server procedure with mode 9.
						// Its outputs replace the same fields as the 'auth' call.
						new gamexternalauthenticationgamremote(context ).execute(  9,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV29Errors) ;
					}
					else if ( StringUtil.StrCmp(AV157OAuthValue, "expire") == 0 )
					{
						// The 'expire' action ends sessions by the token that S111 took from the
						// Authorization header. The parent token is '*', set in initialize, and
						// the user GUID is still empty at this point. No redirect or body is
						// written for this action afterwards.
						new gamendsessionsbytoken(context ).execute(  AV22CacheRepository,  AV22CacheRepository.gxTpr_Id,  AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token,  AV266ParentToken,  AV177UserGUID,  "E",  AV49Now,  false) ;
					}
				}
				else if ( StringUtil.StrCmp(AV157OAuthValue, "signout") == 0 )
				{
					AV245RedirToURL = AV38GoToURL;
					if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput GAMRemoteOauthType.signout: &RedirToURL: "+AV245RedirToURL) ;
					}
				}
				else
				{
					// Every other request is a login callback from an external provider. S141
					// validates it, finds or creates the user and opens the session.
					S141 ();
					if ( returnInSub )
					{
						cleanup();
						return;
					}
				}
			}
			// The 'expire' action writes no response here. All other actions end in one of three
			// outcomes: a token redirect for session type 3, a redirect to RedirToURL, or a JSON
			// error.
			if ( StringUtil.StrCmp(AV157OAuthValue, "expire") != 0 )
			{
				// Session type 3 comes from the stored login data. For it, the result is sent back
				// as query parameters on a client URL, not as a page redirect inside the site.
				if ( AV91SessionType == 3 )
				{
					if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV226LoginTmpPar.gxTpr_Redirect_clientloginurl)) )
					{
						AV38GoToURL = StringUtil.Trim( AV226LoginTmpPar.gxTpr_Redirect_clientloginurl);
						// Example: a client login URL 'cb' with token state 'S1' gives
						// 'cb?state=S1&'. The result or error pairs are then appended after the
						// trailing '&'.
						AV38GoToURL = AV38GoToURL + "?state=" + AV226LoginTmpPar.gxTpr_Gamtokenstate + "&";
					}
					else
					{
						AV233redirect_urlscheme = AV226LoginTmpPar.gxTpr_Redirect_urlscheme;
						if ( String.IsNullOrEmpty(StringUtil.RTrim( AV233redirect_urlscheme)) )
						{
							// With no URL scheme stored, a fixed default scheme is used, so the
							// redirect always has a target.
							AV233redirect_urlscheme = "gxgam";
						}
						AV38GoToURL = AV233redirect_urlscheme + "://www.genexus.com/gam/authorize?";
					}
					// An error takes the place of the tokens: the client receives either error
					// fields or token fields, never both.
					if ( AV29Errors.Count > 0 )
					{
						// Only the first error is sent (collections are 1-based). '+' becomes
						// '%20' in its message, and the code is formatted to 12 digits and
						// trimmed. For example, code 88 becomes 'error_code=88'.
						AV28ErrorDsc = StringUtil.StringReplace( AV29Errors.Item(1).gxTpr_Message, "+", "%20");
						AV38GoToURL = AV38GoToURL + "error_code=" + StringUtil.Trim( StringUtil.Str( AV29Errors.Item(1).gxTpr_Code, 12, 0))+"&error_message="+StringUtil.Trim( AV28ErrorDsc);
					}
					else
					{
						// The tokens come from the session that gamsessionapi or the grant step
						// filled. The GUID comes from the session's user.
						AV38GoToURL = AV38GoToURL + "access_token=" + StringUtil.Trim( AV62Session.gxTpr_Token)+"&token_type=Bearer&refresh_token="+StringUtil.Trim( AV62Session.gxTpr_Refreshtoken)+"&user_guid="+StringUtil.Trim( AV62Session.gxTpr_User.gxTpr_Guid);
					}
					// The 'avoid_redirect' header lets a caller take the URL from a header,
					// instead of being redirected there.
					AV132AvoidRedirect = AV152HTTPRequest.GetHeader("avoid_redirect");
					if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput Redirect - &AvoidRedirect:"+StringUtil.Trim( AV132AvoidRedirect)+context.GetMessage( "   URL:", "")+AV38GoToURL) ;
					}
					// A client login URL always forces a real redirect. Without one, the caller is
					// redirected when the header is empty. When the header is present and the
					// request is not an Ajax call, only a Location header is written.
					if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV226LoginTmpPar.gxTpr_Redirect_clientloginurl)) )
					{
						CallWebObject(formatLink(AV38GoToURL) );
						context.wjLocDisableFrm = 0;
					}
					else if ( String.IsNullOrEmpty(StringUtil.RTrim( AV132AvoidRedirect)) )
					{
						CallWebObject(formatLink(AV38GoToURL) );
						context.wjLocDisableFrm = 0;
					}
					else if ( ! context.isAjaxRequest( ) )
					{
						AV133HttpResponse.AppendHeader("Location", AV38GoToURL);
					}
				}
				else if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV245RedirToURL)) )
				{
					if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &RedirToURL OK:"+AV245RedirToURL) ;
					}
					CallWebObject(formatLink(AV245RedirToURL) );
					context.wjLocDisableFrm = 0;
				}
				else
				{
					// No redirect target is left, so the error is returned as a JSON body instead
					// of a page.
					if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &RedirToURL is Empty !!!") ;
					}
					// Error 90 is added when the list is empty, so Item(1) below always has an
					// entry to read.
					if ( AV29Errors.Count == 0 )
					{
						AV27Error = new SdtErrorSDT(context);
						AV27Error.gxTpr_Code = 90;
						AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
						AV29Errors.Add(AV27Error, 0);
					}
					// The JSON body carries the code and message of the first error only,
					// serialized from the remote-error SDT.
					AV143GAMRemoteError = new SdtGAMGAMRemoteErrorSDT(context);
					AV143GAMRemoteError.gxTpr_Error_code = AV29Errors.Item(1).gxTpr_Code;
					AV143GAMRemoteError.gxTpr_Error_message = AV29Errors.Item(1).gxTpr_Message;
					AV225jsonResponse = AV143GAMRemoteError.ToJSonString(false, true);
					// Status 401 is used when S111 marked an authentication failure (a rejected
					// expire request or a repository or protocol failure). Every other error gets
					// 417.
					if ( AV258isError401 )
					{
						AV235StatusCode = 401;
					}
					else
					{
						AV235StatusCode = 417;
					}
					AV236StatusDsc = AV143GAMRemoteError.gxTpr_Error_message;
					AV133HttpResponse.Response.StatusCode = AV235StatusCode;
					// The JSON Content-Type header is added only when the request is not an Ajax
					// call, which matches the check on the Location header above.
					if ( ! context.isAjaxRequest( ) )
					{
						AV133HttpResponse.AppendHeader("Content-Type", "application/json");
					}
					AV133HttpResponse.AddString(AV225jsonResponse);
				}
			}
			// Whatever path was taken, any errors left in the list are saved against the
			// repository before cleanup.
			if ( AV29Errors.Count > 0 )
			{
				new gamsaverepositoryerror(context ).execute(  AV29Errors) ;
			}
			if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
			{
				// The GAMSession web-session value is traced as it stands at the end of the
				// request.
				AV253String = AV254WebSession.Get("GAMSession");
				context.StatusMessage( "GAMTrace-WebSession:"+AV253String) ;
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &Errors.:"+AV29Errors.ToJSonString(false)) ;
				context.StatusMessage( "GAMTrace-==++-GAMExternalAuthenticationInput ====== END !!!") ;
			}
			// On the normal path, cleanup runs here once. The early-return paths above call it
			// themselves.
			cleanup();
		}

		/// <summary>
		/// S111 sorts the request by its first pair into three groups: 'saml=', 'oauth=', and plain
		/// provider callbacks (or an empty response). For each group it copies the known names into
		/// the input SDT. Server-side calls are checked against the repository and application
		/// here. It ends by calling S131 when a usable state is present.
		/// </summary>
		protected void S111( )
		{
			/* 'VALIDPARAMETERS' Routine */
			returnInSub = false;
			if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput ==ValidParameters ++++++") ;
			}
			// These two values are reset here. Only the 'oauth=' branch sets them again, and later
			// code uses them to tell server-side calls apart.
			AV220isIdentityProvider = false;
			AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_isserverip = 0;
			// Substring is 1-based: positions 1 to 5 must read exactly 'saml='. For
			// 'saml=auth&state=s1', the action is 'auth'.
			if ( StringUtil.StrCmp(StringUtil.Substring( AV127aParameters.GetString(1), 1, 5), "saml=") == 0 )
			{
				AV74VarReg = GxRegex.Split(AV127aParameters.GetString(1),"=");
				AV157OAuthValue = AV74VarReg.GetString(2);
				AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_oauthvalue = AV157OAuthValue;
				// The loop starts at 1, so the 'saml=...' pair itself is also split. Its name
				// matches none of the cases and is ignored.
				AV154i = 1;
				if ( StringUtil.StrCmp(AV157OAuthValue, "auth") == 0 )
				{
					while ( AV154i <= AV127aParameters.Count )
					{
						AV104Text = AV127aParameters.GetString(AV154i);
						// gamsplitparm splits each pair into name and value. A pair that gives
						// fewer than two parts, such as a bare 'x', is skipped.
						new gamsplitparm(context ).execute(  AV104Text, out  AV74VarReg) ;
						if ( AV74VarReg.Count > 1 )
						{
							AV269ParmValue = StringUtil.Trim( AV74VarReg.GetString(2));
							// Each value is trimmed, then URL-decoded before it is stored.
							new gamurldecode(context ).execute(  AV269ParmValue, out  AV269ParmValue) ;
							if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "state") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "token") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "error_code") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode = AV269ParmValue;
								// Either error field sets the SAML error flag. S141 checks this
								// flag for states that begin with 'SML'.
								AV250isSamlError = true;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "error_message") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc = AV269ParmValue;
								AV250isSamlError = true;
							}
						}
						AV154i = (short)(AV154i+1);
					}
				}
				else if ( StringUtil.StrCmp(AV157OAuthValue, "signout") == 0 )
				{
					// A SAML sign-out reads only the state and the error fields. No token is taken
					// from it.
					while ( AV154i <= AV127aParameters.Count )
					{
						AV104Text = AV127aParameters.GetString(AV154i);
						new gamsplitparm(context ).execute(  AV104Text, out  AV74VarReg) ;
						if ( AV74VarReg.Count > 1 )
						{
							AV269ParmValue = StringUtil.Trim( AV74VarReg.GetString(2));
							new gamurldecode(context ).execute(  AV269ParmValue, out  AV269ParmValue) ;
							if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "state") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "error_code") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode = AV269ParmValue;
								AV250isSamlError = true;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "error_message") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc = AV269ParmValue;
								AV250isSamlError = true;
							}
						}
						AV154i = (short)(AV154i+1);
					}
				}
			}
			else if ( StringUtil.StrCmp(StringUtil.Substring( AV127aParameters.GetString(1), 1, 6), "oauth=") == 0 )
			{
				// Starting with 'oauth=' marks this server as the identity provider for a remote
				// client. The action word decides which names are read below.
				if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
				{
					context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput Authentication GAMRemote") ;
				}
				AV220isIdentityProvider = true;
				AV74VarReg = GxRegex.Split(AV127aParameters.GetString(1),"=");
				AV157OAuthValue = AV74VarReg.GetString(2);
				AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_oauthvalue = AV157OAuthValue;
				if ( StringUtil.StrCmp(AV157OAuthValue, "auth") == 0 )
				{
					// 'auth' requests are always treated as coming from a server client (server IP
					// 1). Repository, client and callback checks therefore apply below.
					AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_isserverip = 1;
					AV154i = 1;
					while ( AV154i <= AV127aParameters.Count )
					{
						AV104Text = AV127aParameters.GetString(AV154i);
						new gamsplitparm(context ).execute(  AV104Text, out  AV74VarReg) ;
						if ( AV74VarReg.Count > 1 )
						{
							AV269ParmValue = StringUtil.Trim( AV74VarReg.GetString(2));
							new gamurldecode(context ).execute(  AV269ParmValue, out  AV269ParmValue) ;
							if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "repository") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "client_id") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_clientid = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "client_secret") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_clientsecret = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "redirect_uri") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "scope") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_scope = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "initial_properties") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_initialproperties = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "state") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "key") == 0 )
							{
								// The key is Base64 text, where '+' is a valid character. In a
								// query string a '+' can arrive as a space, so spaces are turned
								// back into '+'. Storing a key also marks the request as
								// encrypted.
								AV269ParmValue = StringUtil.StringReplace( AV269ParmValue, " ", "+");
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key = AV269ParmValue;
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Isoauthencryptado = true;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "repository_ssorest") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repositoryssorest = AV269ParmValue;
							}
						}
						AV154i = (short)(AV154i+1);
					}
					if ( StringUtil.StringSearch( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi, "://", 1) == 0 )
					{
						AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi = StringUtil.StringReplace( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi, ":/", "://");
					}
					if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput Authentication GAMRemote: "+StringUtil.Trim( AV157OAuthValue)+":"+AV242GAMExternalAuthenticatinInputSDT.ToJSonString(false, true)) ;
					}
				}
				else if ( StringUtil.StrCmp(AV157OAuthValue, "signout") == 0 )
				{
					// 'signout' also reads server_ip and first_call, so the caller chooses whether
					// it counts as a server client.
					AV154i = 1;
					while ( AV154i <= AV127aParameters.Count )
					{
						AV104Text = AV127aParameters.GetString(AV154i);
						new gamsplitparm(context ).execute(  AV104Text, out  AV74VarReg) ;
						if ( AV74VarReg.Count > 1 )
						{
							AV269ParmValue = StringUtil.Trim( AV74VarReg.GetString(2));
							new gamurldecode(context ).execute(  AV269ParmValue, out  AV269ParmValue) ;
							if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "repository") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "client_id") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_clientid = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "server_ip") == 0 )
							{
								// server_ip is parsed as a number with '.' as the decimal
								// separator and rounded to a short. For example, '1' gives 1, the
								// value that enables the server checks below.
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_isserverip = (short)(Math.Round(NumberUtil.Val( AV269ParmValue, "."), 18, MidpointRounding.ToEven));
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "first_call") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_firstcall = (short)(Math.Round(NumberUtil.Val( AV269ParmValue, "."), 18, MidpointRounding.ToEven));
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "redirect_uri") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "client_secret") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_clientsecret = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "token") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "state") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "key") == 0 )
							{
								AV269ParmValue = StringUtil.StringReplace( AV269ParmValue, " ", "+");
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key = AV269ParmValue;
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Isoauthencryptado = true;
							}
						}
						AV154i = (short)(AV154i+1);
					}
					if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput Authentication GAMRemote: "+StringUtil.Trim( AV157OAuthValue)+":"+AV242GAMExternalAuthenticatinInputSDT.ToJSonString(false, true)) ;
					}
				}
				else if ( StringUtil.StrCmp(AV157OAuthValue, "expire") == 0 )
				{
					// An 'expire' request reads only the repository and server_ip from the query.
					// The token comes from the Authorization header.
					AV154i = 1;
					while ( AV154i <= AV127aParameters.Count )
					{
						AV104Text = AV127aParameters.GetString(AV154i);
						new gamsplitparm(context ).execute(  AV104Text, out  AV74VarReg) ;
						if ( AV74VarReg.Count > 1 )
						{
							AV269ParmValue = StringUtil.Trim( AV74VarReg.GetString(2));
							new gamurldecode(context ).execute(  AV269ParmValue, out  AV269ParmValue) ;
							if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "repository") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "server_ip") == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_isserverip = (short)(Math.Round(NumberUtil.Val( AV269ParmValue, "."), 18, MidpointRounding.ToEven));
							}
						}
						AV154i = (short)(AV154i+1);
					}
					// The raw Authorization header is passed to cleanaccesstoken, which returns
					// the token in place. Its out parameter replaces the error list.
					AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token = AV152HTTPRequest.GetHeader("Authorization");
					GXt_char2 = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token;
					new cleanaccesstoken(context ).execute( ref  GXt_char2, out  AV29Errors) ;
					AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token = GXt_char2;
					if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput Authentication GAMRemote: "+StringUtil.Trim( AV157OAuthValue)+":"+AV242GAMExternalAuthenticatinInputSDT.ToJSonString(false, true)) ;
					}
					// The expire request is rejected with error 88 and status 401 when the token
					// could not be cleaned, is empty, or the caller did not declare server_ip=1.
					if ( ( AV29Errors.Count != 0 ) || String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token)) || ( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_isserverip != 1 ) )
					{
						AV27Error = new SdtErrorSDT(context);
						AV27Error.gxTpr_Code = 88;
						AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
						AV29Errors.Add(AV27Error, 0);
						AV258isError401 = true;
					}
				}
				// After parsing, the source is checked. Server clients (server IP 1) are checked
				// against their application. Other callers are checked against a matching
				// GAMRemote authentication type.
				if ( AV29Errors.Count == 0 )
				{
					if ( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_isserverip == 1 )
					{
						GXt_char2 = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository;
						// The repository identifier is passed by ref and may be rewritten. The
						// call also sets the connection, and its out parameter replaces the error
						// list.
						new gamgetrepositoryandsetconnection(context ).execute( false, ref  GXt_char2, out  AV22CacheRepository, out  AV29Errors) ;
						AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository = GXt_char2;
						if ( AV29Errors.Count == 0 )
						{
							// The remote OAuth protocol must be enabled on the repository
							// (protocol value 3 here). This check is skipped once an error exists.
							new gamvalidrepositoryoauthprotocolenable(context ).execute(  AV22CacheRepository,  3, out  AV29Errors) ;
						}
						// Any failure up to here, whether loading the repository or checking the
						// protocol, is reported with HTTP 401.
						if ( AV29Errors.Count > 0 )
						{
							AV258isError401 = true;
						}
						// 'expire' needs no application, so the client lookup runs only for 'auth'
						// and 'signout'.
						if ( ( AV29Errors.Count == 0 ) && ( StringUtil.StrCmp(AV157OAuthValue, "expire") != 0 ) )
						{
							new gamgetapplicationbyclientid(context ).execute(  AV22CacheRepository,  AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_clientid, out  AV241Application, out  AV29Errors) ;
							if ( AV29Errors.Count == 0 )
							{
								// The application found by client id must allow remote
								// authentication; otherwise error 230 is added.
								if ( ! AV241Application.gxTpr_Clientallowremoteauthentication )
								{
									AV27Error = new SdtErrorSDT(context);
									AV27Error.gxTpr_Code = 230;
									AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
									AV29Errors.Add(AV27Error, 0);
								}
								if ( AV29Errors.Count == 0 )
								{
									AV242GAMExternalAuthenticatinInputSDT.gxTpr_Application = AV241Application;
									// An encrypted key can be read only with the application's
									// client encryption key. Without that key the request fails
									// with error 231; with it, S121 replaces the plain values.
									if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key)) )
									{
										if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV241Application.gxTpr_Clientencryptionkey)) )
										{
											AV190AppCliEncKey = AV241Application.gxTpr_Clientencryptionkey;
											S121 ();
											if (returnInSub) return;
										}
										else
										{
											AV27Error = new SdtErrorSDT(context);
											AV27Error.gxTpr_Code = 231;
											AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
											AV29Errors.Add(AV27Error, 0);
										}
									}
									// For 'auth' only, the (possibly decrypted) redirect URI must
									// be a callback URL registered for the application.
									if ( ( AV29Errors.Count == 0 ) && ( StringUtil.StrCmp(AV157OAuthValue, "auth") == 0 ) )
									{
										new gamvalidappclientcallbackurl(context ).execute(  AV22CacheRepository,  AV241Application,  AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi, out  AV29Errors) ;
									}
								}
							}
						}
					}
					else
					{
						// A caller without server IP 1 is checked against this repository's own
						// authentication types instead of an application.
						GXt_char2 = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository;
						new gamgetrepositoryandsetconnection(context ).execute( false, ref  GXt_char2, out  AV22CacheRepository, out  AV29Errors) ;
						AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository = GXt_char2;
						AV187isOKAuthType = false;
						AV281GXV1 = 1;
						// The loop stops at the first type named 'GAMRemote' whose remote client
						// id equals the client_id parameter. The index is 1-based.
						while ( AV281GXV1 <= AV22CacheRepository.gxTpr_Authentications.Count )
						{
							AV19AuthenticationType = AV22CacheRepository.gxTpr_Authentications.Item(AV281GXV1);
							if ( ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "GAMRemote") == 0 ) && ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Gamremote.gxTpr_Clientid, AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_clientid) == 0 ) )
							{
								AV187isOKAuthType = true;
								break;
							}
							AV281GXV1 = AV281GXV1+1;
						}
						// No matching remote type: error 3.
						if ( ! AV187isOKAuthType )
						{
							AV27Error = new SdtErrorSDT(context);
							AV27Error.gxTpr_Code = 3;
							AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
							AV29Errors.Add(AV27Error, 0);
						}
						else if ( ( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_isserverip == 0 ) && ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key)) )
						{
							// For a signout that does not come from a server client, the key is decrypted
							// with the remote server key of the authentication type just found. The
							// values inside it replace the plain ones.
							// Without a configured remote server key the encrypted parameters cannot
							// be read, so the request fails with error 275.
							if ( String.IsNullOrEmpty(StringUtil.RTrim( AV19AuthenticationType.gxTpr_Gamremote.gxTpr_Remoteserverkey)) )
							{
								AV27Error = new SdtErrorSDT(context);
								AV27Error.gxTpr_Code = 275;
								AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
								AV29Errors.Add(AV27Error, 0);
							}
							else
							{
								// Here the remote server key of the matched type is the decryption
								// key, in place of the application key that S121 uses.
								AV190AppCliEncKey = AV19AuthenticationType.gxTpr_Gamremote.gxTpr_Remoteserverkey;
								AV159ResponseEnc = Decrypt64( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key, AV190AppCliEncKey);
								AV138aParametersEnc = GxRegex.Split(AV159ResponseEnc,"&");
								// Exactly three decrypted pieces are required. With any other
								// count, no value is replaced, the plain parameters stay and no
								// error is added.
								if ( AV138aParametersEnc.Count == 3 )
								{
									AV154i = 1;
									while ( AV154i <= AV138aParametersEnc.Count )
									{
										AV104Text = AV138aParametersEnc.GetString(AV154i);
										new gamsplitparm(context ).execute(  AV104Text, out  AV74VarReg) ;
										if ( AV74VarReg.Count > 1 )
										{
											AV269ParmValue = StringUtil.Trim( AV74VarReg.GetString(2));
											new gamurldecode(context ).execute(  AV269ParmValue, out  AV269ParmValue) ;
											// The names are compared through context.GetMessage,
											// as in S121, not as bare literals.
											if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "redirect_uri", "")) == 0 )
											{
												AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi = AV269ParmValue;
											}
											else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "client_secret", "")) == 0 )
											{
												AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_clientsecret = AV269ParmValue;
											}
											else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "token", "")) == 0 )
											{
												AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token = AV269ParmValue;
											}
											else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "first_call", "")) == 0 )
											{
												AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_firstcall = (short)(Math.Round(NumberUtil.Val( AV269ParmValue, "."), 18, MidpointRounding.ToEven));
											}
											else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "state", "")) == 0 )
											{
												AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV269ParmValue;
											}
										}
										AV154i = (short)(AV154i+1);
									}
								}
							}
						}
					}
				}
			}
			else if ( String.IsNullOrEmpty(StringUtil.RTrim( AV59Response)) )
			{
				if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "APP") == 0 )
				{
					AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_accesscode = AV152HTTPRequest.GetValue("code");
					AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode = AV152HTTPRequest.GetValue("error");
					if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode)) )
					{
						// A non-empty 'error' value marks the callback as a provider error. S141
						// reads this flag.
						AV222isOauthError = true;
					}
				}
				else
				{
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 88;
					AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
					AV29Errors.Add(AV27Error, 0);
				}
			}
			else
			{
				// Plain callback: each known name is copied into the input SDT. Unknown names are
				// ignored.
				AV154i = 1;
				while ( AV154i <= AV127aParameters.Count )
				{
					AV104Text = AV127aParameters.GetString(AV154i);
					new gamsplitparm(context ).execute(  AV104Text, out  AV74VarReg) ;
					if ( AV74VarReg.Count > 1 )
					{
						AV269ParmValue = StringUtil.Trim( AV74VarReg.GetString(2));
						new gamurldecode(context ).execute(  AV269ParmValue, out  AV269ParmValue) ;
						if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "gam") == 0 )
						{
							// 'gam' and 'state' both fill the state field, so the one that comes
							// later wins. For example, 'gam=a&state=b' leaves 'b'.
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV269ParmValue;
						}
						else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "state") == 0 )
						{
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV269ParmValue;
						}
						else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "code") == 0 )
						{
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_accesscode = AV269ParmValue;
						}
						else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "error") == 0 )
						{
							// Any of the four error names sets the provider error flag.
							// 'error_message' and 'error_description' fill the same description
							// field.
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode = AV269ParmValue;
							AV222isOauthError = true;
						}
						else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "error_code") == 0 )
						{
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode = AV269ParmValue;
							AV222isOauthError = true;
						}
						else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "error_message") == 0 )
						{
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc = AV269ParmValue;
							AV222isOauthError = true;
						}
						else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "error_description") == 0 )
						{
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc = AV269ParmValue;
							AV222isOauthError = true;
						}
						else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "key") == 0 )
						{
							// As in the oauth branches, '+' is restored in the Base64 key and the
							// request is marked encrypted.
							AV269ParmValue = StringUtil.StringReplace( AV269ParmValue, " ", "+");
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key = AV269ParmValue;
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Isoauthencryptado = true;
						}
						else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "oauth_token") == 0 )
						{
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_oauthtoken = AV269ParmValue;
						}
						else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), "oauth_verifier") == 0 )
						{
							AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_oauthverifier = AV269ParmValue;
						}
					}
					AV154i = (short)(AV154i+1);
				}
			}
			// Either tracing flag enables these traces, because the repository may or may not be
			// loaded yet on this path.
			if ( ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 ) || ( AV22CacheRepository.gxTpr_Enabletracing > 0 ) )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &Response: "+StringUtil.Trim( AV59Response)) ;
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput GAMExternalAuthenticatinInputSDT: "+AV242GAMExternalAuthenticatinInputSDT.ToJSonString(false, true)) ;
			}
			// Every path except 'expire' must end with a usable state. A state that is empty or
			// exactly '*' is refused with error 88.
			if ( ( AV29Errors.Count == 0 ) && ( StringUtil.StrCmp(AV157OAuthValue, "expire") != 0 ) )
			{
				if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state)) && ( StringUtil.StrCmp(StringUtil.Trim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state), "*") != 0 ) )
				{
					// S131 stores the state and, for non-server callers, restores the login data
					// and the repository.
					S131 ();
					if (returnInSub) return;
				}
				else
				{
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 88;
					AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
					AV29Errors.Add(AV27Error, 0);
				}
			}
			if ( ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 ) || ( AV22CacheRepository.gxTpr_Enabletracing > 0 ) )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput ==ValidParameters - &Errors: "+AV29Errors.ToJSonString(false)) ;
			}
		}

		/// <summary>
		/// S121 decrypts the 'key' parameter with AV190AppCliEncKey, which the caller sets first.
		/// It then overwrites the plain parameter values with the decrypted ones. The number of
		/// decrypted pieces is checked per action and a wrong count adds error 231.
		/// </summary>
		protected void S121( )
		{
			/* 'DECRYPTPARAMETERS' Routine */
			returnInSub = false;
			if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput ==DecryptParameters ++++++") ;
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput Value:"+AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key) ;
				// The key itself is never traced: it shows as '***' when set and as empty
				// otherwise.
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput Key:"+(String.IsNullOrEmpty(StringUtil.RTrim( AV190AppCliEncKey)) ? "" : "***")) ;
			}
			// Decrypt64 turns the stored Base64 key back into a query string, which is then split
			// on '&' like the plain parameters.
			AV159ResponseEnc = Decrypt64( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key, AV190AppCliEncKey);
			AV138aParametersEnc = GxRegex.Split(AV159ResponseEnc,"&");
			if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput Value decrypt:"+AV138aParametersEnc.ToJSonString(false)) ;
			}
			if ( StringUtil.StrCmp(AV157OAuthValue, "auth") == 0 )
			{
				// 'auth' needs at least three decrypted pairs. Any of redirect_uri, scope, state
				// and initial_properties found among them replaces the plain value.
				if ( AV138aParametersEnc.Count >= 3 )
				{
					AV154i = 1;
					while ( AV154i <= AV138aParametersEnc.Count )
					{
						AV104Text = AV138aParametersEnc.GetString(AV154i);
						// Here the pairs are split directly on '=' instead of through
						// gamsplitparm, and the second piece becomes the value.
						AV74VarReg = GxRegex.Split(AV104Text,"=");
						if ( AV74VarReg.Count > 1 )
						{
							AV269ParmValue = StringUtil.Trim( AV74VarReg.GetString(2));
							new gamurldecode(context ).execute(  AV269ParmValue, out  AV269ParmValue) ;
							if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "redirect_uri", "")) == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "scope", "")) == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_scope = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "state", "")) == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "initial_properties", "")) == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_initialproperties = AV269ParmValue;
							}
						}
						AV154i = (short)(AV154i+1);
					}
				}
				else
				{
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 231;
					AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
					AV29Errors.Add(AV27Error, 0);
				}
			}
			else if ( StringUtil.StrCmp(AV157OAuthValue, "signout") == 0 )
			{
				// 'signout' accepts exactly four or five decrypted pairs. Any other count,
				// including three, adds error 231.
				if ( ( AV138aParametersEnc.Count == 5 ) || ( AV138aParametersEnc.Count == 4 ) )
				{
					AV154i = 1;
					while ( AV154i <= AV138aParametersEnc.Count )
					{
						AV104Text = AV138aParametersEnc.GetString(AV154i);
						AV74VarReg = GxRegex.Split(AV104Text,"=");
						if ( AV74VarReg.Count > 1 )
						{
							AV269ParmValue = StringUtil.Trim( AV74VarReg.GetString(2));
							new gamurldecode(context ).execute(  AV269ParmValue, out  AV269ParmValue) ;
							if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "redirect_uri", "")) == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_redirecturi = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "client_secret", "")) == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_clientsecret = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "token", "")) == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_token = AV269ParmValue;
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "first_call", "")) == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_firstcall = (short)(Math.Round(NumberUtil.Val( AV269ParmValue, "."), 18, MidpointRounding.ToEven));
							}
							else if ( StringUtil.StrCmp(StringUtil.Trim( AV74VarReg.GetString(1)), context.GetMessage( "state", "")) == 0 )
							{
								AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state = AV269ParmValue;
							}
						}
						AV154i = (short)(AV154i+1);
					}
				}
				else
				{
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 231;
					AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
					AV29Errors.Add(AV27Error, 0);
				}
			}
			// These errors join the shared list, so S111's later checks and the final state check
			// see them.
			if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput DecryptParameters &Errors:"+AV29Errors.ToJSonString(false)) ;
			}
		}

		/// <summary>
		/// S141 handles a login callback. It checks the state against the stored login data,
		/// validates the authentication type and reads provider errors by state prefix. It then
		/// calls the provider procedure and runs the user, application and session steps. On
		/// failure it records a failed-login event.
		/// </summary>
		protected void S141( )
		{
			/* 'LOGINFROMSERVERIDENTITIES' Routine */
			returnInSub = false;
			if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput ==LoginFromExternalServerIdentities ++++++") ;
			}
			// Both stored-state branches below need three things: an exact match with the stored
			// token state, the matching session type, and a non-empty stored state.
			AV219isGAMTokenStateOK = false;
			// Characters 4 to 6 of the state give its session kind. For example, a state
			// 'GOOSTDx1' has 'STD' at position 4, which must pair with stored session type 1.
			if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 4, 3), "STD") == 0 )
			{
				if ( ( StringUtil.StrCmp(AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, AV226LoginTmpPar.gxTpr_Gamtokenstate) == 0 ) && ( AV226LoginTmpPar.gxTpr_Sessiontype == 1 ) && ! String.IsNullOrEmpty(StringUtil.RTrim( AV226LoginTmpPar.gxTpr_Gamtokenstate)) )
				{
					AV219isGAMTokenStateOK = true;
				}
				else
				{
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 89;
					AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
					AV29Errors.Add(AV27Error, 0);
				}
			}
			else if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 4, 3), "OAU") == 0 )
			{
				// 'OAU' at positions 4 to 6 must pair with stored session type 3.
				if ( ( StringUtil.StrCmp(AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, AV226LoginTmpPar.gxTpr_Gamtokenstate) == 0 ) && ( AV226LoginTmpPar.gxTpr_Sessiontype == 3 ) && ! String.IsNullOrEmpty(StringUtil.RTrim( AV226LoginTmpPar.gxTpr_Gamtokenstate)) )
				{
					AV219isGAMTokenStateOK = true;
				}
				else
				{
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 89;
					AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
					AV29Errors.Add(AV27Error, 0);
				}
			}
			else
			{
				// A state with neither marker cannot be matched to any stored login: error 89.
				AV27Error = new SdtErrorSDT(context);
				AV27Error.gxTpr_Code = 89;
				AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
				AV29Errors.Add(AV27Error, 0);
			}
			if ( AV219isGAMTokenStateOK )
			{
				GXt_char2 = AV226LoginTmpPar.gxTpr_Authenticationtypename;
				// The stored authentication type name is validated against the repository and
				// passed by ref, so it may come back rewritten. The matched type fills
				// AV19AuthenticationType.
				new gamvalidrepositoryauthenticationtype(context ).execute(  AV22CacheRepository,  false, out  AV275MasterAuthRepositoryGUID, ref  GXt_char2, out  AV19AuthenticationType, out  AV243isValidAuthType) ;
				AV226LoginTmpPar.gxTpr_Authenticationtypename = GXt_char2;
				if ( AV243isValidAuthType )
				{
					// A type that impersonates another passes on the impersonated type name for
					// the user search and update in S151.
					if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV19AuthenticationType.gxTpr_Impersonate)) )
					{
						AV137isImpersonate = true;
						AV136AuthenticationTypeName = AV19AuthenticationType.gxTpr_Impersonate;
					}
					else
					{
						AV136AuthenticationTypeName = AV226LoginTmpPar.gxTpr_Authenticationtypename;
					}
					if ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput  &AuthenticationTypeName:"+AV136AuthenticationTypeName+context.GetMessage( "   &isImpersonate:", "")+StringUtil.BoolToStr( AV137isImpersonate)) ;
					}
				}
				else
				{
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 240;
					// Error 240 is formatted with the stored type name, so the message names the
					// type that failed.
					AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), StringUtil.Trim( AV226LoginTmpPar.gxTpr_Authenticationtypename), "", "", "", "", "", "", "", "");
					AV29Errors.Add(AV27Error, 0);
				}
				if ( AV29Errors.Count == 0 )
				{
					// The first three characters of the state choose how the provider's result is
					// checked. Each block adds an error only when its own failure condition holds.
					if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "APP") == 0 )
					{
						// An 'APP' callback fails on an explicit error or a missing access code.
						if ( AV222isOauthError || String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_accesscode)) )
						{
							if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode)) )
							{
								// An exact 'user_cancelled_authorize' shows message 139 instead of
								// the raw code. Any other code is shown as it is.
								if ( StringUtil.StrCmp(AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode, "user_cancelled_authorize") == 0 )
								{
									AV28ErrorDsc = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,139);
								}
								else
								{
									AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode;
								}
							}
							// When no error text is available, the raw response itself goes into
							// the 205 message.
							if ( String.IsNullOrEmpty(StringUtil.RTrim( AV28ErrorDsc)) )
							{
								AV28ErrorDsc = AV59Response;
							}
							AV27Error = new SdtErrorSDT(context);
							AV27Error.gxTpr_Code = 205;
							AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), AV19AuthenticationType.gxTpr_Description, StringUtil.Trim( AV28ErrorDsc), "", "", "", "", "", "", "");
							AV29Errors.Add(AV27Error, 0);
						}
					}
					else if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "FBK") == 0 )
					{
						// An 'FBK' callback prefers the error description over the code and
						// reports error 131.
						if ( AV222isOauthError || String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_accesscode)) )
						{
							if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode)) )
							{
								if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc)) )
								{
									AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc;
								}
								else
								{
									AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode;
								}
							}
							if ( String.IsNullOrEmpty(StringUtil.RTrim( AV28ErrorDsc)) )
							{
								AV28ErrorDsc = StringUtil.Trim( AV59Response);
							}
							AV27Error = new SdtErrorSDT(context);
							AV27Error.gxTpr_Code = 131;
							AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), AV19AuthenticationType.gxTpr_Description, StringUtil.Trim( AV28ErrorDsc), "", "", "", "", "", "", "");
							AV29Errors.Add(AV27Error, 0);
						}
					}
					else if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "GOO") == 0 )
					{
						if ( AV222isOauthError || String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_accesscode)) )
						{
							if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode)) )
							{
								if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc)) )
								{
									AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc;
								}
								else if ( StringUtil.StrCmp(StringUtil.Lower( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode), "access_denied") == 0 )
								{
									AV28ErrorDsc = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,139);
								}
								else
								{
									AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode;
								}
							}
							if ( String.IsNullOrEmpty(StringUtil.RTrim( AV28ErrorDsc)) )
							{
								AV28ErrorDsc = AV59Response;
							}
							AV27Error = new SdtErrorSDT(context);
							AV27Error.gxTpr_Code = 205;
							AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), AV19AuthenticationType.gxTpr_Description, StringUtil.Trim( AV28ErrorDsc), "", "", "", "", "", "", "");
							AV29Errors.Add(AV27Error, 0);
						}
					}
					else if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "GRE") == 0 )
					{
						// A 'GRE' callback fails only when it has neither an access code nor a
						// key, or carries an explicit error.
						if ( AV222isOauthError || ( String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_accesscode)) && String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_key)) ) )
						{
							if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode)) )
							{
								// The provider's error code is read as a number and looked up
								// among the local messages. For example, '12' becomes code 12 with
								// its local description.
								AV142ErrorCode = (long)(Math.Round(NumberUtil.Val( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode, "."), 18, MidpointRounding.ToEven));
								AV27Error = new SdtErrorSDT(context);
								AV27Error.gxTpr_Code = AV142ErrorCode;
								AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
								// A code with no local description is kept as text inside error
								// 273, so no error reaches the list with an empty message.
								if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV27Error.gxTpr_Message)) )
								{
									AV29Errors.Add(AV27Error, 0);
								}
								else
								{
									AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode;
									if ( String.IsNullOrEmpty(StringUtil.RTrim( AV28ErrorDsc)) )
									{
										AV28ErrorDsc = AV59Response;
									}
									AV27Error = new SdtErrorSDT(context);
									AV27Error.gxTpr_Code = 273;
									AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), AV19AuthenticationType.gxTpr_Description, StringUtil.Trim( AV28ErrorDsc), "", "", "", "", "", "", "");
									AV29Errors.Add(AV27Error, 0);
								}
							}
							else
							{
								// Without any error code, the whole raw response goes into error
								// 273.
								AV27Error = new SdtErrorSDT(context);
								AV27Error.gxTpr_Code = 273;
								AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), AV19AuthenticationType.gxTpr_Description, StringUtil.Trim( AV59Response), "", "", "", "", "", "", "");
								AV29Errors.Add(AV27Error, 0);
							}
						}
					}
					else if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "OA2") == 0 )
					{
						// 'OA2', 'SML' and 'WEC' fail only on an explicit error flag, and all
						// three report code 283. 'SML' reads the SAML flag that S111 set.
						if ( AV222isOauthError )
						{
							if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc)) )
							{
								AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc;
							}
							if ( String.IsNullOrEmpty(StringUtil.RTrim( AV28ErrorDsc)) )
							{
								AV28ErrorDsc = AV59Response;
							}
							AV27Error = new SdtErrorSDT(context);
							AV27Error.gxTpr_Code = 283;
							AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), AV19AuthenticationType.gxTpr_Description, StringUtil.Trim( AV28ErrorDsc), "", "", "", "", "", "", "");
							AV29Errors.Add(AV27Error, 0);
						}
					}
					else if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "SML") == 0 )
					{
						if ( AV250isSamlError )
						{
							if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc)) )
							{
								AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc;
							}
							if ( String.IsNullOrEmpty(StringUtil.RTrim( AV28ErrorDsc)) )
							{
								AV28ErrorDsc = AV59Response;
							}
							AV27Error = new SdtErrorSDT(context);
							AV27Error.gxTpr_Code = 283;
							AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), AV19AuthenticationType.gxTpr_Description, StringUtil.Trim( AV28ErrorDsc), "", "", "", "", "", "", "");
							AV29Errors.Add(AV27Error, 0);
						}
					}
					else if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "TWT") == 0 )
					{
						// A 'TWT' callback succeeds only with an oauth token and no error flag. A
						// token without a verifier gives error 96.
						if ( ! AV222isOauthError && ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_oauthtoken)) )
						{
							if ( String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_oauthverifier)) )
							{
								AV27Error = new SdtErrorSDT(context);
								AV27Error.gxTpr_Code = 96;
								AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
								AV29Errors.Add(AV27Error, 0);
							}
						}
						else
						{
							// Any other outcome is error 297. The description is used when
							// present, otherwise the trimmed raw response.
							if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errorcode)) )
							{
								if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc)) )
								{
									AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc;
								}
								else
								{
									AV28ErrorDsc = StringUtil.Trim( AV59Response);
								}
							}
							AV27Error = new SdtErrorSDT(context);
							AV27Error.gxTpr_Code = 297;
							AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), AV19AuthenticationType.gxTpr_Description, StringUtil.Trim( AV28ErrorDsc), "", "", "", "", "", "", "");
							AV29Errors.Add(AV27Error, 0);
						}
					}
					else if ( StringUtil.StrCmp(StringUtil.Substring( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state, 1, 3), "WEC") == 0 )
					{
						if ( AV222isOauthError )
						{
							if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc)) )
							{
								AV28ErrorDsc = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_errordsc;
							}
							if ( String.IsNullOrEmpty(StringUtil.RTrim( AV28ErrorDsc)) )
							{
								AV28ErrorDsc = AV59Response;
							}
							AV27Error = new SdtErrorSDT(context);
							AV27Error.gxTpr_Code = 283;
							AV27Error.gxTpr_Message = GeneXus.Utils.StringUtil.Format( GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code), AV19AuthenticationType.gxTpr_Description, StringUtil.Trim( AV28ErrorDsc), "", "", "", "", "", "", "");
							AV29Errors.Add(AV27Error, 0);
						}
					}
					else
					{
						// An unknown state prefix gives error 93.
						AV27Error = new SdtErrorSDT(context);
						AV27Error.gxTpr_Code = 93;
						AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
						AV29Errors.Add(AV27Error, 0);
					}
				}
			}
			if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &Errors FromExternalServerIdentities:"+AV29Errors.ToJSonString(false)) ;
			}
			// The provider procedure runs only when every check above passed. All eight procedures
			// get mode 3 and the same ref and out fields, and they report into AV265AuthErrors
			// instead of the main list.
			if ( AV29Errors.Count == 0 )
			{
				if ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "AppleID") == 0 )
				{
					new gamexternalauthenticationapple(context ).execute(  3,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV265AuthErrors) ;
				}
				else if ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "Facebook") == 0 )
				{
					new gamexternalauthenticationfacebook(context ).execute(  3,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV265AuthErrors) ;
				}
				else if ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "Google") == 0 )
				{
					new gamexternalauthenticationgoogle(context ).execute(  3,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV265AuthErrors) ;
				}
				else if ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "GAMRemote") == 0 )
				{
					new gamexternalauthenticationgamremote(context ).execute(  3,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV265AuthErrors) ;
				}
				else if ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "Oauth20") == 0 )
				{
					new gamexternalauthenticationoauth20(context ).execute(  3,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV265AuthErrors) ;
				}
				else if ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "Saml20") == 0 )
				{
					new gamexternalauthenticationsaml20(context ).execute(  3,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV265AuthErrors) ;
				}
				else if ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "Twitter") == 0 )
				{
					new gamexternalauthenticationtwitter(context ).execute(  3,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV265AuthErrors) ;
				}
				else if ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "WeChat") == 0 )
				{
					new gamexternalauthenticationwechat(context ).execute(  3,  AV22CacheRepository,  AV19AuthenticationType, ref  AV226LoginTmpPar, ref  AV242GAMExternalAuthenticatinInputSDT, ref  AV237ValidRequiredDataPar, ref  AV69User, ref  AV62Session, out  AV245RedirToURL, out  AV248GAMExternalAuthenticationOutput, out  AV265AuthErrors) ;
				}
				else
				{
					// An unknown type adds error 3 to the provider list, so it is merged below
					// like any provider error.
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 3;
					AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
					AV265AuthErrors.Add(AV27Error, 0);
				}
				if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
				{
					context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput - &User:"+AV69User.ToJSonString(false, true)) ;
					context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput - &AuthErrors:"+AV265AuthErrors.ToJSonString(false)) ;
				}
				// The provider's errors are appended to the main list. From here on, only that
				// list decides what happens next.
				new gamconcaterrors(context ).execute( ref  AV29Errors,  AV265AuthErrors) ;
				if ( AV29Errors.Count == 0 )
				{
					// The user is found or created first. S161 then checks the login's application
					// only once the user is accepted.
					S151 ();
					if (returnInSub) return;
					if ( AV259isUserOK )
					{
						S161 ();
						if (returnInSub) return;
					}
				}
			}
			else
			{
				// On a validation failure the caller is sent back to the stored origin URL. This
				// is the target executePrivate follows for session types other than 3.
				AV245RedirToURL = AV226LoginTmpPar.gxTpr_Fromurl;
			}
			// isUserOK is set only by S151 and cleared by S161. When neither step ran, no session
			// is created.
			if ( AV259isUserOK )
			{
				// Incomplete required user data opens the session in 'DATACOMPLETE' mode instead
				// of 'LOGIN'.
				if ( ! AV97UserDataReqComplete )
				{
					AV63SessionPar.gxTpr_Mode = "DATACOMPLETE";
				}
				else
				{
					AV63SessionPar.gxTpr_Mode = "LOGIN";
				}
				if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
				{
					context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &SessionType:"+AV91SessionType.ToString()) ;
				}
				// The filter passed to gamgetuserdata is built fresh for each call. The call
				// refreshes AV69User and replaces the error list.
				AV274GAMGetUserDataValid_SDT = new SdtGAMGetUserDataValid_SDT(context);
				AV274GAMGetUserDataValid_SDT.gxTpr_Isdeleted = true;
				AV274GAMGetUserDataValid_SDT.gxTpr_Isactive = true;
				AV274GAMGetUserDataValid_SDT.gxTpr_Isblocked = false;
				AV274GAMGetUserDataValid_SDT.gxTpr_Issamenamespace = true;
				new gamgetuserdata(context ).execute(  AV22CacheRepository,  AV69User.gxTpr_Guid,  AV274GAMGetUserDataValid_SDT, ref  AV69User, out  AV29Errors) ;
				// Session type 3 gets an access grant in S171. Other types get a regular session
				// built below.
				if ( AV91SessionType == 3 )
				{
					S171 ();
					if (returnInSub) return;
				}
				else
				{
					AV257GAMSessionJSON_SDT.gxTpr_Initialproperties = AV248GAMExternalAuthenticationOutput.gxTpr_Initial_properties;
					AV273WSGAMRemote.gxTpr_State = StringUtil.Trim( AV226LoginTmpPar.gxTpr_Clientstate);
					// The remote web-session entry is looked up by the client state kept with the
					// login data. Its application id decides whether an SSO REST token is added.
					new gamwebsessiongamremoteapi(context ).execute( "get", ref  AV273WSGAMRemote) ;
					if ( AV273WSGAMRemote.gxTpr_Applicationid != 0 )
					{
						new gamgetcacheapplicationdata(context ).execute(  AV22CacheRepository,  AV273WSGAMRemote.gxTpr_Applicationid,  "",  "", ref  AV271RemoteApplication) ;
						// The token is generated only when the remote application allows remote
						// authentication, has SSO REST enabled and uses the 'server' mode.
						if ( AV271RemoteApplication.gxTpr_Clientallowremoteauthentication && AV271RemoteApplication.gxTpr_Ssorestenable && ( StringUtil.StrCmp(AV271RemoteApplication.gxTpr_Ssorestmode, "server") == 0 ) )
						{
							AV272GAMGenerateSSORestToken_SDT.gxTpr_Repositoryssorest = AV226LoginTmpPar.gxTpr_Repositoryguid;
							AV272GAMGenerateSSORestToken_SDT.gxTpr_Clientidssorest = StringUtil.Trim( AV271RemoteApplication.gxTpr_Clientid);
							GXt_char2 = "";
							new gamgenerateservertokenssorest(context ).execute(  AV22CacheRepository,  AV272GAMGenerateSSORestToken_SDT, out  GXt_char2) ;
							AV257GAMSessionJSON_SDT.gxTpr_Tokenssorest = GXt_char2;
						}
					}
					// The session parameters combine the restored login data, the user, the
					// application from S161 and the tokens and data returned by the provider.
					AV63SessionPar.gxTpr_Type = AV91SessionType;
					AV63SessionPar.gxTpr_Isloginfromgamremote = true;
					AV63SessionPar.gxTpr_User = AV69User;
					AV63SessionPar.gxTpr_Rememberuser = AV226LoginTmpPar.gxTpr_Rememberuser;
					AV63SessionPar.gxTpr_Applicationid = AV241Application.gxTpr_Id;
					AV63SessionPar.gxTpr_Authenticationtype = AV19AuthenticationType.gxTpr_Type;
					AV63SessionPar.gxTpr_Authenticationtypename = AV226LoginTmpPar.gxTpr_Authenticationtypename;
					AV63SessionPar.gxTpr_Scope = AV248GAMExternalAuthenticationOutput.gxTpr_Scope;
					AV63SessionPar.gxTpr_Sessionjson = AV257GAMSessionJSON_SDT;
					AV63SessionPar.gxTpr_Shareddata = AV248GAMExternalAuthenticationOutput.gxTpr_Application_data;
					AV63SessionPar.gxTpr_Externaltoken = AV248GAMExternalAuthenticationOutput.gxTpr_Access_token;
					AV63SessionPar.gxTpr_Externalexpires = AV248GAMExternalAuthenticationOutput.gxTpr_Expires_in;
					AV63SessionPar.gxTpr_Externalrefreshtoken = AV248GAMExternalAuthenticationOutput.gxTpr_Refresh_token;
					AV63SessionPar.gxTpr_Idtoken = AV248GAMExternalAuthenticationOutput.gxTpr_Id_token;
					// Session errors go to their own list. Events run only when the session was
					// created; otherwise those errors are appended to the main list.
					new gamsessionapi(context ).execute(  AV22CacheRepository,  AV63SessionPar, ref  AV62Session, out  AV106ErrorsSes) ;
					if ( AV106ErrorsSes.Count == 0 )
					{
						S181 ();
						if (returnInSub) return;
					}
					else
					{
						new gamconcaterrors(context ).execute( ref  AV29Errors,  AV106ErrorsSes) ;
					}
					if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
					{
						AV253String = AV254WebSession.Get("GAMSession");
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &WebSession:"+AV253String) ;
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &Session:"+AV62Session.ToJSonString(false, true)) ;
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &Errors:"+AV29Errors.ToJSonString(false)) ;
					}
				}
			}
			else
			{
				// A user who was not accepted causes a rollback of the default data store, undoing
				// any writes made during the attempt.
				context.RollbackDataStores("gamexternalauthenticationinput",pr_default);
			}
			if ( AV29Errors.Count > 0 )
			{
				// Every failure records a failed-login event. When that event returns errors of
				// its own, they replace the list the response will report.
				new gamexecuteeventrepositoryloginfailed(context ).execute(  AV22CacheRepository,  AV261UserName,  AV226LoginTmpPar,  AV62Session,  AV29Errors, out  AV268LoginFailedErrors) ;
				if ( AV268LoginFailedErrors.Count > 0 )
				{
					AV29Errors.Clear();
					AV29Errors = AV268LoginFailedErrors;
				}
			}
		}

		/// <summary>
		/// S161 checks the login's application in the cache. A missing application (error 39) or a
		/// revoked one (error 111) rejects the user. Either way, the error list is first cleared,
		/// so only this error is reported.
		/// </summary>
		protected void S161( )
		{
			/* 'VALIDAPPLICATIONID' Routine */
			returnInSub = false;
			if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput ==ValidApplicationId ++++++") ;
			}
			new gamgetcacheapplicationdata(context ).execute(  AV22CacheRepository,  AV226LoginTmpPar.gxTpr_Applicationid,  "",  "", ref  AV241Application) ;
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV241Application.gxTpr_Guid)) )
			{
				// Any revoke date other than DateTime.MinValue counts as revoked, whatever its
				// value.
				if ( ! ( DateTime.MinValue == AV241Application.gxTpr_Clientrevoked ) )
				{
					AV29Errors.Clear();
					AV259isUserOK = false;
					AV27Error = new SdtErrorSDT(context);
					AV27Error.gxTpr_Code = 111;
					AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
					AV29Errors.Add(AV27Error, 0);
					return  ;
				}
			}
			else
			{
				AV29Errors.Clear();
				AV259isUserOK = false;
				AV27Error = new SdtErrorSDT(context);
				AV27Error.gxTpr_Code = 39;
				AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
				AV29Errors.Add(AV27Error, 0);
			}
		}

		/// <summary>
		/// S181 runs the user events prepared by S151, then raises one
		/// 'externalauthentication-response' subscription per event returned by the provider.
		/// </summary>
		protected void S181( )
		{
			/* 'EXECUTEEVENTS' Routine */
			returnInSub = false;
			if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput ==ExecuteEvents ++++++") ;
				context.StatusMessage( "GAMTrace-&GAMExternalAuthenticationOutput.events:"+AV248GAMExternalAuthenticationOutput.gxTpr_Events.ToJSonString(false)) ;
			}
			new gamauthenticationuserexecuteevents(context ).execute(  AV22CacheRepository,  AV69User,  AV256GAMAuthenticationUserExecuteEventsSDT) ;
			AV282GXV2 = 1;
			// The loop index is 1-based. Every event gets the current session token before it is
			// serialized to JSON as input for the subscription.
			while ( AV282GXV2 <= AV248GAMExternalAuthenticationOutput.gxTpr_Events.Count )
			{
				AV252ExternalAuthenticationResponseSDT = AV248GAMExternalAuthenticationOutput.gxTpr_Events.Item(AV282GXV2);
				AV252ExternalAuthenticationResponseSDT.gxTpr_Gamtoken = AV62Session.gxTpr_Token;
				AV200ExecuteEventSubscriptions_IN = new SdtExecuteEventSubscriptions_IN(context);
				AV200ExecuteEventSubscriptions_IN.gxTpr_Event = "externalauthentication-response";
				AV200ExecuteEventSubscriptions_IN.gxTpr_Input_json = AV252ExternalAuthenticationResponseSDT.ToJSonString(false, true);
				new executeeventsubscriptions(context ).execute( AV22CacheRepository, AV200ExecuteEventSubscriptions_IN, out  AV215EventOutput, out  AV206isEventOK) ;
				AV282GXV2 = AV282GXV2+1;
			}
		}

		/// <summary>
		/// S171 creates an access grant instead of a web session. It runs only when no error
		/// exists, and needs the user's security policy first. Errors from the policy or the grant
		/// are appended to the main list; a successful grant runs S181.
		/// </summary>
		protected void S171( )
		{
			/* 'LOGINOAUTH' Routine */
			returnInSub = false;
			if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput ==LoginOauth ++++++") ;
			}
			if ( AV29Errors.Count == 0 )
			{
				new gamgetsecuritypolicy(context ).execute(  AV22CacheRepository,  AV69User.gxTpr_Guid, out  AV87SecurityPolicy, out  AV102ErrorsSecPol) ;
				if ( AV102ErrorsSecPol.Count == 0 )
				{
					// The grant request combines the session type, the matched authentication
					// type, the application, the device id from the login data, the requested
					// scope and the provider's external tokens.
					AV134ValidCreateGrantAccessParSDT.gxTpr_Sessiontype = AV91SessionType;
					AV134ValidCreateGrantAccessParSDT.gxTpr_Authenticationtype = AV19AuthenticationType.gxTpr_Type;
					AV134ValidCreateGrantAccessParSDT.gxTpr_Authenticationtypename = AV19AuthenticationType.gxTpr_Name;
					AV134ValidCreateGrantAccessParSDT.gxTpr_Applicationid = AV241Application.gxTpr_Id;
					AV134ValidCreateGrantAccessParSDT.gxTpr_Appcliaccessuniquebyuser = AV241Application.gxTpr_Clientaccessuniquebyuser;
					AV134ValidCreateGrantAccessParSDT.gxTpr_User = AV69User;
					AV134ValidCreateGrantAccessParSDT.gxTpr_Deviceid = AV226LoginTmpPar.gxTpr_Deviceid;
					AV134ValidCreateGrantAccessParSDT.gxTpr_Scope = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_scope;
					AV134ValidCreateGrantAccessParSDT.gxTpr_Externaltoken = AV248GAMExternalAuthenticationOutput.gxTpr_Access_token;
					AV134ValidCreateGrantAccessParSDT.gxTpr_Externalexpires = AV248GAMExternalAuthenticationOutput.gxTpr_Expires_in;
					AV134ValidCreateGrantAccessParSDT.gxTpr_Externalrefreshtoken = AV248GAMExternalAuthenticationOutput.gxTpr_Refresh_token;
					// The grant step updates AV62Session by ref. executePrivate then reads the
					// tokens for the session type 3 redirect from it.
					new gamvalidcreategrantaccess(context ).execute(  AV22CacheRepository,  AV87SecurityPolicy, ref  AV134ValidCreateGrantAccessParSDT, ref  AV62Session, out  AV42IsOKGrant, out  AV30Errors2) ;
					if ( AV42IsOKGrant )
					{
						S181 ();
						if (returnInSub) return;
					}
					else
					{
						new gamconcaterrors(context ).execute( ref  AV29Errors,  AV30Errors2) ;
					}
				}
				else
				{
					new gamconcaterrors(context ).execute( ref  AV29Errors,  AV102ErrorsSecPol) ;
				}
			}
		}

		/// <summary>
		/// S151 normalizes the provider's user data and searches for an existing GAM user,
		/// auto-registering through device detection when none is found. It rejects the anonymous
		/// user and then updates or creates the user. The final procedure sets isUserOK,
		/// UserDataReqComplete and the events that S181 runs.
		/// </summary>
		protected void S151( )
		{
			/* 'UPDATECREATEUSERINGAM' Routine */
			returnInSub = false;
			if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
			{
				context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput ==UpdateCreateUserInGAM ++++++") ;
			}
			// The email is lowered and trimmed before the search. For example, ' Ab ' becomes
			// 'ab'.
			AV69User.gxTpr_Email = StringUtil.Trim( StringUtil.Lower( AV69User.gxTpr_Email));
			// An external id of '0' counts as no external id.
			if ( StringUtil.StrCmp(StringUtil.Trim( AV69User.gxTpr_Externalid), "0") == 0 )
			{
				AV69User.gxTpr_Externalid = "";
			}
			if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV69User.gxTpr_Externalid)) )
			{
				AV69User.gxTpr_Externalid = StringUtil.Trim( AV69User.gxTpr_Externalid);
			}
			// Remote users are searched by the remote procedure, which also reports whether the
			// user is deleted. All other types search by external id and email.
			if ( StringUtil.StrCmp(AV19AuthenticationType.gxTpr_Type, "GAMRemote") == 0 )
			{
				new gamsearchuserbygamremote(context ).execute(  AV22CacheRepository, ref  AV69User,  AV19AuthenticationType.gxTpr_Type,  AV226LoginTmpPar.gxTpr_Authenticationtypename,  AV137isImpersonate, ref  AV136AuthenticationTypeName, out  AV177UserGUID, out  AV100UserExist, out  AV270UserIsDlt, out  AV29Errors) ;
			}
			else
			{
				new gamsearchuserbyexternalidemail(context ).execute(  AV22CacheRepository, ref  AV69User,  AV19AuthenticationType.gxTpr_Type,  AV226LoginTmpPar.gxTpr_Authenticationtypename,  AV137isImpersonate, ref  AV136AuthenticationTypeName, out  AV177UserGUID, out  AV100UserExist, out  AV29Errors) ;
			}
			// Device detection runs only when the search found no user, reported no error, and the
			// token check in S131 left no session error.
			if ( ( AV29Errors.Count == 0 ) && ! AV100UserExist && ( AV106ErrorsSes.Count == 0 ) )
			{
				new gamdetectlogindeviceandautoregister(context ).execute(  AV22CacheRepository,  AV62Session, ref  AV69User, out  AV177UserGUID, out  AV100UserExist) ;
			}
			// Whatever path produced the GUID, matching the repository's anonymous user GUID is
			// refused with error 118.
			if ( StringUtil.StrCmp(AV177UserGUID, AV22CacheRepository.gxTpr_Anonymoususerguid) == 0 )
			{
				AV27Error = new SdtErrorSDT(context);
				AV27Error.gxTpr_Code = 118;
				AV27Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription(context,AV27Error.gxTpr_Code);
				AV29Errors.Add(AV27Error, 1);
			}
			if ( AV29Errors.Count == 0 )
			{
				// Before the update, the user is forced into this repository's namespace and the
				// resolved type name. It is also marked active, with a password that never
				// expires.
				AV69User.gxTpr_Namespace = StringUtil.Trim( AV22CacheRepository.gxTpr_Namespace);
				AV69User.gxTpr_Authenticationtypename = StringUtil.Trim( AV136AuthenticationTypeName);
				AV69User.gxTpr_Isdeleted = false;
				AV69User.gxTpr_Isactive = true;
				AV69User.gxTpr_Isautoregistereduser = false;
				AV69User.gxTpr_Dontreceiveinformation = false;
				AV69User.gxTpr_Cannotchangepassword = false;
				AV69User.gxTpr_Mustchangepassword = false;
				AV69User.gxTpr_Passwordneverexpires = true;
				AV69User.gxTpr_Datelastchangepassword = AV49Now;
				new gamupdateorcreateuseringam(context ).execute(  AV22CacheRepository,  true,  AV261UserName,  AV100UserExist,  AV270UserIsDlt,  AV19AuthenticationType,  AV137isImpersonate,  AV136AuthenticationTypeName,  AV248GAMExternalAuthenticationOutput, ref  AV237ValidRequiredDataPar, ref  AV177UserGUID, ref  AV69User, out  AV259isUserOK, out  AV97UserDataReqComplete, out  AV256GAMAuthenticationUserExecuteEventsSDT, out  AV29Errors) ;
			}
		}

		/// <summary>
		/// S131 stores the state as the login's token state. For non-server callers it also
		/// restores the login data and repository, so the state can later be matched against the
		/// stored one. Server callers already loaded their repository in S111.
		/// </summary>
		protected void S131( )
		{
			/* 'VALIDGAMTOKENSTATE' Routine */
			returnInSub = false;
			AV226LoginTmpPar.gxTpr_Gamtokenstate = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state;
			if ( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_isserverip == 0 )
			{
				// A sign-out outside SAML only reloads the repository named in the parameters.
				// There is no stored login to restore.
				if ( ( StringUtil.StrCmp(AV157OAuthValue, "signout") == 0 ) && ! StringUtil.StartsWith( StringUtil.Trim( AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_state), "SML") )
				{
					GXt_char2 = AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository;
					new gamgetrepositoryandsetconnection(context ).execute( false, ref  GXt_char2, out  AV22CacheRepository, out  AV30Errors2) ;
					AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository = GXt_char2;
					new gamconcaterrors(context ).execute( ref  AV29Errors,  AV30Errors2) ;
				}
				else
				{
					if ( ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 ) || ( AV22CacheRepository.gxTpr_Enabletracing > 0 ) )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &LoginTmpPar IN:"+AV226LoginTmpPar.ToJSonString(false, true)) ;
					}
					// The 'gem' action restores the login data for the token state just stored. It
					// may replace the repository, and the stored session type comes from it.
					new gamlogintmpapi(context ).execute( "gem", ref  AV22CacheRepository, ref  AV226LoginTmpPar, out  AV30Errors2) ;
					new gamconcaterrors(context ).execute( ref  AV29Errors,  AV30Errors2) ;
					AV91SessionType = AV226LoginTmpPar.gxTpr_Sessiontype;
					if ( ( AV239GAMGeneralSettingSDT.gxTpr_Enabletracing > 0 ) || ( AV22CacheRepository.gxTpr_Enabletracing > 0 ) )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &CacheRepository:"+AV22CacheRepository.ToJSonString(false, true)) ;
					}
					// The repository GUID from the restored login replaces the parameter value, so
					// later traces and calls use the real repository.
					AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository = AV22CacheRepository.gxTpr_Guid;
					new setconnectioninternal(context ).execute(  false,  AV226LoginTmpPar.gxTpr_Connectionname, out  AV223isOK, out  AV30Errors2) ;
					new gamconcaterrors(context ).execute( ref  AV29Errors,  AV30Errors2) ;
					if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
					{
						context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &LoginTmpPar OUT:"+AV226LoginTmpPar.ToJSonString(false, true)+"   &Errors:"+AV29Errors.ToJSonString(false)) ;
					}
					// With a stored session token and session type 3, the token is checked through
					// the 'CHKGIVTOKEN' mode. The errors go to AV106ErrorsSes, which S151 reads
					// before auto-registering.
					if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV226LoginTmpPar.gxTpr_Sessiontoken)) && ( AV91SessionType == 3 ) )
					{
						AV63SessionPar.gxTpr_Accesstoken = AV226LoginTmpPar.gxTpr_Sessiontoken;
						AV63SessionPar.gxTpr_Mode = "CHKGIVTOKEN";
						new gamsessionapi(context ).execute(  AV22CacheRepository,  AV63SessionPar, ref  AV62Session, out  AV106ErrorsSes) ;
					}
				}
				if ( AV22CacheRepository.gxTpr_Enabletracing > 0 )
				{
					context.StatusMessage( "GAMTrace-GAMExternalAuthenticationInput &GUIDRepServer:"+AV242GAMExternalAuthenticatinInputSDT.gxTpr_Parm_repository) ;
				}
			}
		}

		/// <summary>
		/// Close any open cursors, then close the connections only when this instance built its own
		/// context, and end the program.
		/// </summary>
		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections() ;
			}
			ExitApp();
		}

		protected void CloseOpenCursors( )
		{
		}

		/// <summary>
		/// Runs before every execution and resets all fields, including the collections, so nothing
		/// from an earlier run on the same instance survives.
		/// </summary>
		public override void initialize( )
		{
			AV239GAMGeneralSettingSDT = new SdtGAMGeneralSettingSDT(context);
			AV152HTTPRequest = new GxHttpRequest( context);
			AV59Response = "";
			AV242GAMExternalAuthenticatinInputSDT = new SdtGAMExternalAuthenticatinInputSDT(context);
			AV49Now = DateTime.MinValue;
			AV97UserDataReqComplete = true;
			AV177UserGUID = "";
			AV69User = new SdtUserSDT(context);
			AV31ErrorsWS = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			AV127aParameters = new GxSimpleCollection<string>();
			AV27Error = new SdtErrorSDT(context);
			AV29Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			AV38GoToURL = "";
			AV226LoginTmpPar = new SdtLoginTmpParSDT(context);
			AV280Pgmname = "";
			AV22CacheRepository = new SdtCacheRepository(context);
			AV19AuthenticationType = new SdtCacheRepository_Authentication(context);
			AV74VarReg = new GxSimpleCollection<string>();
			AV157OAuthValue = "";
			AV237ValidRequiredDataPar = new SdtValidRequiredDataParSDT(context);
			AV62Session = new SdtSessionSDT(context);
			AV245RedirToURL = "";
			AV248GAMExternalAuthenticationOutput = new SdtGAMExternalAuthenticationOutputSDT(context);
			// '*' is the parent token passed when sessions are ended for the 'expire' action.
			AV266ParentToken = "*";
			AV233redirect_urlscheme = "";
			AV28ErrorDsc = "";
			AV132AvoidRedirect = "";
			AV133HttpResponse = new GxHttpResponse( context);
			AV143GAMRemoteError = new SdtGAMGAMRemoteErrorSDT(context);
			AV225jsonResponse = "";
			AV236StatusDsc = "";
			AV253String = "";
			AV254WebSession = context.GetSession();
			AV104Text = "";
			AV269ParmValue = "";
			AV190AppCliEncKey = "";
			AV159ResponseEnc = "";
			AV138aParametersEnc = new GxSimpleCollection<string>();
			AV241Application = new SdtApplicationSDT(context);
			AV275MasterAuthRepositoryGUID = "";
			AV136AuthenticationTypeName = "";
			AV265AuthErrors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			AV63SessionPar = new SdtAPISessionParSDT(context);
			AV274GAMGetUserDataValid_SDT = new SdtGAMGetUserDataValid_SDT(context);
			AV257GAMSessionJSON_SDT = new SdtGAMSessionJSON_SDT(context);
			AV273WSGAMRemote = new SdtLoginGAMRemoteSDT(context);
			AV271RemoteApplication = new SdtApplicationSDT(context);
			AV272GAMGenerateSSORestToken_SDT = new SdtGAMGenerateSSORestToken_SDT(context);
			AV106ErrorsSes = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			AV261UserName = "";
			AV268LoginFailedErrors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			AV256GAMAuthenticationUserExecuteEventsSDT = new SdtGAMAuthenticationUserExecuteEventsSDT(context);
			AV252ExternalAuthenticationResponseSDT = new SdtExternalAuthenticationResponseSDT(context);
			AV200ExecuteEventSubscriptions_IN = new SdtExecuteEventSubscriptions_IN(context);
			AV215EventOutput = "";
			AV87SecurityPolicy = new SdtSecurityPolicySDT(context);
			AV102ErrorsSecPol = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			AV134ValidCreateGrantAccessParSDT = new SdtValidCreateGrantAccessParSDT(context);
			AV30Errors2 = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			GXt_char2 = "";
			pr_gam = new DataStoreProvider(context, new gamexternalauthenticationinput__gam(), new object[0][]);
			pr_default = new DataStoreProvider(context, new gamexternalauthenticationinput__default(), new object[0][]);
			// The program name is set after the data stores; it is written into the
			// parameter-error log entry.
			AV280Pgmname = "GAMExternalAuthenticationInput";
			context.Gx_err = 0;
		}

		/// <summary>
		/// Session type restored from the login data in S131. Type 3 selects the token redirect and
		/// grant path, and the state check in S141 pairs it with 'OAU' (type 1 with 'STD').
		/// </summary>
		private short AV91SessionType ;
		private short AV235StatusCode ;
		private short AV154i ;
		private int AV281GXV1 ;
		private int AV282GXV2 ;
		private long AV142ErrorCode ;
		private string AV177UserGUID ;
		private string AV280Pgmname ;
		/// <summary>
		/// Action word from the first pair ('auth', 'signout', 'expire'), or empty for plain
		/// callbacks. It is read in S111, S121, S131 and executePrivate.
		/// </summary>
		private string AV157OAuthValue ;
		/// <summary>
		/// Parent token for ending sessions; initialize sets it to '*'.
		/// </summary>
		private string AV266ParentToken ;
		private string AV28ErrorDsc ;
		private string AV132AvoidRedirect ;
		private string AV236StatusDsc ;
		private string AV253String ;
		private string AV104Text ;
		private string AV190AppCliEncKey ;
		private string AV275MasterAuthRepositoryGUID ;
		private string AV136AuthenticationTypeName ;
		private string AV215EventOutput ;
		/// <summary>
		/// Scratch value used to pass a field by ref to a procedure and copy the result back.
		/// </summary>
		private string GXt_char2 ;
		private DateTime AV49Now ;
		private bool AV101ValidRequiredData ;
		/// <summary>
		/// Set by the user update in S151. When false, the session is opened in 'DATACOMPLETE'
		/// mode.
		/// </summary>
		private bool AV97UserDataReqComplete ;
		private bool AV137isImpersonate ;
		/// <summary>
		/// Set by any error name in a plain callback, or by a request 'error' value for 'APP'
		/// states. S141 reads it per state prefix.
		/// </summary>
		private bool AV222isOauthError ;
		private bool AV255isParamOK ;
		/// <summary>
		/// Checked after each subroutine call; when set, the caller returns at once instead of
		/// running the next step.
		/// </summary>
		private bool returnInSub ;
		/// <summary>
		/// True only for 'oauth=' requests, which executePrivate sends to the remote-server
		/// procedures instead of S141.
		/// </summary>
		private bool AV220isIdentityProvider ;
		/// <summary>
		/// Selects status 401 instead of 417 for the JSON error body.
		/// </summary>
		private bool AV258isError401 ;
		/// <summary>
		/// Set by error fields in 'saml=' requests; S141 reads it for 'SML' states.
		/// </summary>
		private bool AV250isSamlError ;
		private bool AV187isOKAuthType ;
		private bool AV219isGAMTokenStateOK ;
		private bool AV243isValidAuthType ;
		/// <summary>
		/// True only after S151 accepted the user and S161 did not reject the application. It gates
		/// session creation and the rollback.
		/// </summary>
		private bool AV259isUserOK ;
		private bool AV206isEventOK ;
		private bool AV42IsOKGrant ;
		private bool AV100UserExist ;
		private bool AV270UserIsDlt ;
		private bool AV223isOK ;
		/// <summary>
		/// The caller's raw response, kept unchanged. AV59Response is the working copy, which may
		/// be replaced by the query string.
		/// </summary>
		private string AV77pResponse ;
		private string AV59Response ;
		private string AV38GoToURL ;
		private string AV245RedirToURL ;
		private string AV233redirect_urlscheme ;
		private string AV225jsonResponse ;
		private string AV269ParmValue ;
		private string AV159ResponseEnc ;
		private string AV261UserName ;
		private GeneXus.Http.IGxSession AV254WebSession ;
		private IGxDataStore dsGAM ;
		private IGxDataStore dsDefault ;
		private IDataStoreProvider pr_default ;
		private IDataStoreProvider pr_gam ;
		private GxHttpRequest AV152HTTPRequest ;
		private GxHttpResponse AV133HttpResponse ;
		private GxSimpleCollection<string> AV127aParameters ;
		/// <summary>
		/// Scratch list reused by every split: name and value of one pair, or the pieces of the
		/// first pair.
		/// </summary>
		private GxSimpleCollection<string> AV74VarReg ;
		private GxSimpleCollection<string> AV138aParametersEnc ;
		private GXBaseCollection<SdtErrorSDT> AV31ErrorsWS ;
		/// <summary>
		/// Main error list shared by every step. Procedures with an out error parameter replace it;
		/// gamconcaterrors appends to it.
		/// </summary>
		private GXBaseCollection<SdtErrorSDT> AV29Errors ;
		private GXBaseCollection<SdtErrorSDT> AV265AuthErrors ;
		private GXBaseCollection<SdtErrorSDT> AV106ErrorsSes ;
		private GXBaseCollection<SdtErrorSDT> AV268LoginFailedErrors ;
		private GXBaseCollection<SdtErrorSDT> AV102ErrorsSecPol ;
		private GXBaseCollection<SdtErrorSDT> AV30Errors2 ;
		private SdtApplicationSDT AV241Application ;
		private SdtApplicationSDT AV271RemoteApplication ;
		private SdtCacheRepository AV22CacheRepository ;
		private SdtCacheRepository_Authentication AV19AuthenticationType ;
		private SdtErrorSDT AV27Error ;
		private SdtExecuteEventSubscriptions_IN AV200ExecuteEventSubscriptions_IN ;
		private SdtExternalAuthenticationResponseSDT AV252ExternalAuthenticationResponseSDT ;
		private SdtGAMAuthenticationUserExecuteEventsSDT AV256GAMAuthenticationUserExecuteEventsSDT ;
		/// <summary>
		/// Input SDT filled from the parameters and decrypted values, then passed by ref to the
		/// provider and remote procedures.
		/// </summary>
		private SdtGAMExternalAuthenticatinInputSDT AV242GAMExternalAuthenticatinInputSDT ;
		private SdtGAMExternalAuthenticationOutputSDT AV248GAMExternalAuthenticationOutput ;
		private SdtGAMGeneralSettingSDT AV239GAMGeneralSettingSDT ;
		private SdtGAMGenerateSSORestToken_SDT AV272GAMGenerateSSORestToken_SDT ;
		private SdtGAMGetUserDataValid_SDT AV274GAMGetUserDataValid_SDT ;
		private SdtGAMGAMRemoteErrorSDT AV143GAMRemoteError ;
		private SdtGAMSessionJSON_SDT AV257GAMSessionJSON_SDT ;
		/// <summary>
		/// Login data restored in S131: token state, session type, origin URL, authentication type
		/// name and client settings.
		/// </summary>
		private SdtLoginTmpParSDT AV226LoginTmpPar ;
		private SdtSecurityPolicySDT AV87SecurityPolicy ;
		private SdtSessionSDT AV62Session ;
		private SdtUserSDT AV69User ;
		private SdtAPISessionParSDT AV63SessionPar ;
		private SdtValidCreateGrantAccessParSDT AV134ValidCreateGrantAccessParSDT ;
		private SdtValidRequiredDataParSDT AV237ValidRequiredDataPar ;
		private SdtLoginGAMRemoteSDT AV273WSGAMRemote ;
	}

}
