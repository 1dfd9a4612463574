using System.Diagnostics;
using GeneXus.Application;
using GeneXus.Http.Client;
using GeneXus.Security.API;
using GeneXus.Utils;
using Xunit;

// Starts the sign-in stand-in, and a second one that knows none of its tokens, where nothing answers.
public sealed class SignInStandIns : IDisposable
{
	readonly List<Process> started = new( );

	public SignInStandIns( )
	{
		string root = AppContext.BaseDirectory;
		while ( !Directory.Exists( Path.Combine( root, "stubs" ) ) ) root = Path.GetDirectoryName( root );
		// Several builds may exist under bin, so the newest SignIn.dll by write time is taken.
		// Last throws if none was built.
		string dll = Directory.GetFiles( Path.Combine( root, "stubs", "SignIn", "bin" ), "SignIn.dll", SearchOption.AllDirectories ).OrderBy( File.GetLastWriteTime ).Last( );
		// A URL that already answers is reused rather than started again.
		foreach ( string url in Urls.Where( u => !Answers( u ) ) )
		{
			// Output and error are redirected and drained asynchronously, so a full pipe cannot
			// block the child process.
			var p = Process.Start( new ProcessStartInfo( "dotnet", $"\"{dll}\" --urls {url}" ) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true } );
			p.BeginOutputReadLine( );
			p.BeginErrorReadLine( );
			started.Add( p );
		}
		for ( int i = 0; i < 100 && !Urls.All( Answers ); i++ ) Thread.Sleep( 200 );
	}

	static readonly string[] Urls = { "http://127.0.0.1:5100", "http://127.0.0.1:5101" };

	static bool Answers( string url )
	{
		var http = new GxHttpClient( );
		http.Execute( "GET", url );
		return http.StatusCode != 0;
	}

	/// <summary>
	/// Kill(true) ends each started process together with its children.
	/// </summary>
	public void Dispose( ) => started.ForEach( p => p.Kill( true ) );
}

// Mode 3 of the providers against the sign-in stand-in.
[CollectionDefinition( "SignIn" )]
public class SignInCollection : ICollectionFixture<SignInStandIns> { }

[Collection( "SignIn" )]
public class ProviderTests
{
	/// <summary>
	/// Reads the authentication with this name from the copied repository; First throws if there is
	/// none.
	/// </summary>
	static SdtCacheRepository_Authentication Auth( string kind )
	{
		var repo = new SdtCacheRepository( );
		gamdata.Read( "Repository", Gam.Repository, repo );
		return repo.gxTpr_Authentications.First( a => a.gxTpr_Name == kind );
	}

	// Calls the kind's mode 3 with what came back to the callback (a code, a SAML token or a Twitter pair); gives user, session, RedirToURL, output, errors.
	static object[] Call( string kind, string name, SdtCacheRepository_Authentication auth = null )
	{
		auth ??= Auth( kind );
		var input = new SdtGAMExternalAuthenticatinInputSDT( );
		// Twitter calls back with an oauth token and verifier, SAML with a token, and every other
		// kind with a code. The name goes wherever the kind's value belongs.
		if ( kind == "twitter" )
		{
			input.gxTpr_Parm_oauthtoken = name;
			input.gxTpr_Parm_oauthverifier = "v";
		}
		else if ( kind == "saml20" ) input.gxTpr_Parm_token = name;
		else input.gxTpr_Parm_accesscode = name;
		var login = new SdtLoginTmpParSDT { gxTpr_Fromurl = "http://127.0.0.1:5000/home" };
		// Arguments follow execute's order: mode 3, an empty repository, the authentication, the
		// login, the input, required data, the user and session, and three null slots for the out
		// values. Invoke writes all outputs back into this array.
		var args = new object[] { (short)3, new SdtCacheRepository( ), auth, login, input, new SdtValidRequiredDataParSDT( ), new SdtUserSDT( ), new SdtSessionSDT( ), null, null, null };
		// The type name is gamexternalauthentication plus the kind, for example
		// gamexternalauthenticationgoogle. An unknown kind gives null, and GetMethod then throws.
		var type = typeof( gamdata ).Assembly.GetType( "GeneXus.Security.API.gamexternalauthentication" + kind );
		type.GetMethod( "execute" ).Invoke( Activator.CreateInstance( type, new GxContext( ) ), args );
		// Gives a new array of the last five arguments, so r[2] is RedirToURL and r[4] is the
		// errors.
		return args[6..];
	}

	[Theory]
	[InlineData( "google", "GOO" )]
	[InlineData( "apple", "APP" )]
	[InlineData( "twitter", "TWT" )]
	[InlineData( "gamremote", "GRE" )]
	public void LoginThroughTheCallbackStoresUserAndSession( string kind, string prefix )
	{
		string name = "n" + Guid.NewGuid( ).ToString( "N" )[..8];
		string state = Gam.LoginTmp( kind, prefix + "STD" );
		var context = new GxContext( );
		// Each kind calls back as its provider would: Apple as a form post, Twitter with an
		// oauth_token and verifier, GAM remote with a key encrypted with the remote server key,
		// and the others with a code in the query.
		var http = kind switch
		{
			"apple" => Gam.Run( "", context, new( ) { ["state"] = state, ["code"] = name } ),
			"twitter" => Gam.Run( $"state={state}&oauth_token={name}&oauth_verifier=v", context ),
			"gamremote" => Gam.Run( $"state={state}&key={Gam.Encrypt( "code=" + name, Auth( "gamremote" ).gxTpr_Gamremote.gxTpr_Remoteserverkey )}", context ),
			_ => Gam.Run( $"state={state}&code={name}", context ),
		};
		Assert.Equal( 302, http.Response.StatusCode );
		Assert.Equal( "http://127.0.0.1:5000/home", http.Response.Headers.Location.ToString( ) );
		var session = new SdtSessionSDT( );
		Assert.True( gamdata.Read( "Session", context.GetSession( ).Get( "GAMSession" ), session ) );
		var user = new SdtUserSDT( );
		Assert.True( gamdata.Read( "User", session.gxTpr_User.gxTpr_Guid, user ) );
		// The test expects no email for Twitter, whose token answer carries only an id and a
		// screen name.
		Assert.Equal( kind == "twitter" ? "" : name + "@example.com", user.gxTpr_Email );
		// For gamremote only the kind is checked; the external id is compared with itself.
		Assert.Equal( ( kind, kind == "gamremote" ? user.gxTpr_Externalid : "id-" + name ), ( user.gxTpr_Authenticationtypename, user.gxTpr_Externalid ) );
	}

	[Theory]
	[InlineData( "http://127.0.0.1:5200/clientlogin", "http://127.0.0.1:5200/clientlogin?state=GOOOAU" )]
	[InlineData( "", "gxgam://www.genexus.com/gam/authorize?access_token=" )]
	public void OAuthLoginRedirectCarriesTheGrantedTokens( string clientLoginUrl, string start )
	{
		// Session type 3 with state GOOOAU. The redirect goes to the client login URL with the
		// state, or, when there is none, to a gxgam scheme URL that carries the access token.
		string state = Gam.LoginTmp( "google", "GOOOAU", 3, clientLoginUrl: clientLoginUrl );
		string location = Gam.Run( $"state={state}&code=oauth" ).Response.Headers.Location.ToString( );
		Assert.StartsWith( start, location );
		var session = new SdtSessionSDT( );
		// The access token in the redirect must be the token the session is stored under.
		Assert.True( gamdata.Read( "Session", System.Text.RegularExpressions.Regex.Match( location, "access_token=([^&]+)" ).Groups[1].Value, session ) );
		Assert.Equal( 3, session.gxTpr_Type );
		// The redirect ends with the token type, the session's refresh token and the user GUID, in
		// that order.
		Assert.EndsWith( $"&token_type=Bearer&refresh_token={session.gxTpr_Refreshtoken}&user_guid={session.gxTpr_User.gxTpr_Guid}", location );
	}

	[Theory]
	[InlineData( "google", "GOO", "error=access_denied", 205, "The user cancelled the authorization." )]
	[InlineData( "facebook", "FBK", "error=denied&error_description=no+thanks", 131, "no thanks" )]
	[InlineData( "twitter", "TWT", "oauth_token=gina", 96, "" )]
	[InlineData( "twitter", "TWT", "denied=gina", 297, "" )]
	[InlineData( "gamremote", "GRE", "error_code=abc", 273, "abc" )]
	[InlineData( "oauth20", "OA2", "code=", 283, "code, token or oauth_token is required" )]
	public void FailedCallbackAnswersTheKindsError( string kind, string prefix, string parameters, long code, string text )
	{
		string state = Gam.LoginTmp( kind, prefix + "STD", fromUrl: "" );
		var http = Gam.Run( $"state={state}&{parameters}" );
		Assert.Equal( 417, http.Response.StatusCode );
		Assert.StartsWith( $"{{\"error_code\":{code},", Gam.Body( http ) );
		Assert.EndsWith( text + "\"}", Gam.Body( http ) );
	}

	[Theory]
	[InlineData( "apple", 205 )]
	[InlineData( "facebook", 131 )]
	[InlineData( "google", 205 )]
	[InlineData( "gamremote", 273 )]
	[InlineData( "oauth20", 283 )]
	[InlineData( "saml20", 283 )]
	[InlineData( "twitter", 297 )]
	[InlineData( "wechat", 283 )]
	public void EmptyCodeGivesTheKindsError( string kind, long code )
	{
		var r = Call( kind, "" );
		var error = Assert.Single( (GXBaseCollection<SdtErrorSDT>)r[4] );
		Assert.Equal( code, error.gxTpr_Code );
		Assert.Contains( Auth( kind ).gxTpr_Description, error.gxTpr_Message );
		Assert.EndsWith( ": code, token or oauth_token is required", error.gxTpr_Message );
		Assert.Equal( "", r[2] );
	}

	[Fact]
	public void TokenUnknownAtUserInfoIsOneError( )
	{
		var auth = Auth( "wechat" );
		auth.gxTpr_Userinfourl = $"http://127.0.0.1:5101/wechat/userinfo";
		var error = Assert.Single( (GXBaseCollection<SdtErrorSDT>)Call( "wechat", "Ann", auth )[4] );
		Assert.Equal( "WeChat returned an error: the access token is missing or unknown", error.gxTpr_Message );
	}
}
