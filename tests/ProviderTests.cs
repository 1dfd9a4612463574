using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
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
		string dll = Directory.GetFiles( Path.Combine( root, "stubs", "SignIn", "bin" ), "SignIn.dll", SearchOption.AllDirectories ).OrderBy( File.GetLastWriteTime ).Last( );
		foreach ( string url in Urls.Where( u => !Answers( u ) ) )
		{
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

	public void Dispose( ) => started.ForEach( p => p.Kill( true ) );
}

// Mode 3 of the providers against the sign-in stand-in.
public class ProviderTests : IClassFixture<SignInStandIns>
{
	static SdtCacheRepository_Authentication Auth( string kind )
	{
		var repo = new SdtCacheRepository( );
		gamdata.Read( "Repository", "8a4d4b3e-5d1c-4b2e-9f61-2c3b9a7e0d11", repo );
		return repo.gxTpr_Authentications.First( a => a.gxTpr_Name == kind );
	}

	// Calls the kind's mode 3 with what came back to the callback; gives user, session, RedirToURL, output, errors.
	static object[] Call( string kind, string name, SdtCacheRepository_Authentication auth = null )
	{
		auth ??= Auth( kind );
		var input = new SdtGAMExternalAuthenticatinInputSDT( );
		if ( kind == "twitter" )
		{
			input.gxTpr_Parm_oauthtoken = name;
			input.gxTpr_Parm_oauthverifier = "v";
		}
		else if ( kind == "gamremote" )
		{
			using Aes aes = Aes.Create( );
			aes.Key = Convert.FromHexString( auth.gxTpr_Gamremote.gxTpr_Remoteserverkey );
			input.gxTpr_Parm_key = Convert.ToBase64String( aes.EncryptEcb( Encoding.UTF8.GetBytes( "state=GRESTD1&code=" + name ), PaddingMode.PKCS7 ) );
		}
		else if ( kind == "saml20" ) input.gxTpr_Parm_token = name;
		else input.gxTpr_Parm_accesscode = name;
		var login = new SdtLoginTmpParSDT { gxTpr_Fromurl = "http://127.0.0.1:5000/home" };
		var args = new object[] { (short)3, new SdtCacheRepository( ), auth, login, input, new SdtValidRequiredDataParSDT( ), new SdtUserSDT( ), new SdtSessionSDT( ), null, null, null };
		var type = typeof( gamdata ).Assembly.GetType( "GeneXus.Security.API.gamexternalauthentication" + kind );
		type.GetMethod( "execute" ).Invoke( Activator.CreateInstance( type, new GxContext( ) ), args );
		return args[6..];
	}

	[Theory]
	[InlineData( "google", "id-Ann", "ann@example.com", "Ann", "Example" )]
	[InlineData( "apple", "id-Ann", "ann@example.com", "", "" )]
	[InlineData( "twitter", "id-Ann", "", "Ann", "" )]
	[InlineData( "gamremote", "f735e382-0eac-410e-2b2a-e15abe662110", "ann@example.com", "Ann", "Example" )]
	public void CallbackFillsUserOutputAndRedirect( string kind, string id, string email, string first, string last )
	{
		var r = Call( kind, "Ann" );
		var user = (SdtUserSDT)r[0];
		var output = (SdtGAMExternalAuthenticationOutputSDT)r[3];
		Assert.Empty( (GXBaseCollection<SdtErrorSDT>)r[4] );
		Assert.Equal( (id, email, first, last), (user.gxTpr_Externalid, user.gxTpr_Email, user.gxTpr_Firstname, user.gxTpr_Lastname) );
		Assert.Equal( "http://127.0.0.1:5000/home", r[2] );
		Assert.NotEmpty( output.gxTpr_Access_token );
		Assert.Equal( kind == "twitter" ? 0 : 3600, output.gxTpr_Expires_in );
		Assert.Equal( kind == "twitter" ? "" : "openid email profile", output.gxTpr_Scope );
		Assert.Equal( kind == "twitter", output.gxTpr_Id_token == "" );
		Assert.Equal( kind, output.gxTpr_Events.Item( 1 ).gxTpr_Authenticationtypename );
		Assert.Contains( id, output.gxTpr_Events.Item( 1 ).gxTpr_Response );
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
