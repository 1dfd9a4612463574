using GeneXus.Application;
using GeneXus.Security.API;
using GeneXus.Utils;
using Xunit;

// This server as the identity provider: authorize, sign-out, expire, and the background run.
[Collection( "SignIn" )]
public class IdentityProviderTests
{
	/// <summary>
	/// Client client1 in the test repository. Each test adds redirect_uri, scope and state, or
	/// passes them encrypted in key.
	/// </summary>
	const string Authorize = "oauth=auth&client_id=client1&repository=" + Gam.Repository;
	const string Callback = "http://127.0.0.1:5200/callback";

	// An active session, as a login stores it.
	static SdtSessionSDT Session( string externalToken = "" )
	{
		// Each session gets a new random user GUID. externalToken is what the remote sign-out
		// tests later look the session up by.
		var par = new SdtAPISessionParSDT { gxTpr_Mode = "LOGIN", gxTpr_Externaltoken = externalToken };
		par.gxTpr_User.gxTpr_Guid = Guid.NewGuid( ).ToString( );
		var repository = new SdtCacheRepository( );
		gamdata.Read( "Repository", Gam.Repository, repository );
		var session = new SdtSessionSDT( );
		// Errors are ignored here; the tests check the stored status instead.
		new gamsessionapi( new GxContext( ) ).execute( repository, par, ref session, out GXBaseCollection<SdtErrorSDT> errors );
		return session;
	}

	static string Status( SdtSessionSDT session )
	{
		var stored = new SdtSessionSDT( );
		// Reads the session back by its token, so the status is whatever sign-out or expire
		// stored.
		gamdata.Read( "Session", session.gxTpr_Token, stored );
		return stored.gxTpr_Status;
	}

	/// <summary>
	/// The tests expect one of the two to be empty: a redirect with no body, or an error body with
	/// no Location. This lets one string compare either kind of answer.
	/// </summary>
	static string Answer( Microsoft.AspNetCore.Http.HttpContext http ) => http.Response.Headers.Location.ToString( ) + Gam.Body( http );

	[Fact]
	public void AuthorizeKeepsTheRequestForTheLoginThatFollowsInTheSameBrowserSession( )
	{
		string clientState = Guid.NewGuid( ).ToString( "N" );
		var context = new GxContext( );
		// Authorize answers with a redirect to the login page that passes the client's own state
		// along.
		Assert.Equal( "http://127.0.0.1:5000/login?state=" + clientState, Answer( Gam.Run( $"{Authorize}&redirect_uri={Callback}&scope=openid&state={clientState}", context ) ) );
		string state = Gam.LoginTmp( "google", "GOOSTD", clientState: clientState );
		// The same context is used, so the callback sees the authorize request kept in the web
		// session; the login's clientState links the two.
		Gam.Run( $"state={state}&code=sso", context );
		var session = new SdtSessionSDT( );
		gamdata.Read( "Session", context.GetSession( ).Get( "GAMSession" ), session );
		var token = new SdtGAMGenerateSSORestToken_SDT( );
		// The resulting session must record an SSO REST token whose client and repository are
		// those of the authorize request.
		Assert.True( gamdata.Read( "SSORestToken", session.gxTpr_Sessionjson.gxTpr_Tokenssorest, token ) );
		Assert.Equal( ( "client1", Gam.Repository ), ( token.gxTpr_Clientidssorest, token.gxTpr_Repositoryssorest ) );
	}

	/// <summary>
	/// With scope=openid, the decrypted key acts as a normal authorize request. Without a scope,
	/// the answer starts with error 231.
	/// </summary>
	[Theory]
	[InlineData( "redirect_uri=" + Callback + "&scope=openid&state=k1", "http://127.0.0.1:5000/login?state=k1" )]
	[InlineData( "redirect_uri=" + Callback + "&state=k1", "{\"error_code\":231," )]
	public void AuthorizeReadsItsParametersFromTheEncryptedKey( string plain, string answer )
	{
		Assert.StartsWith( answer, Answer( Gam.Run( $"{Authorize}&key={Gam.Encrypt( plain, "00112233445566778899aabbccddeeff" )}" ) ) );
	}

	[Fact]
	public void SignOutOfAServerClientEndsTheSessionOfItsToken( )
	{
		// A server client (server_ip=1, with its secret) ends the session of the given token and
		// is sent back to redirect_uri with its state.
		var session = Session( );
		var http = Gam.Run( $"oauth=signout&client_id=client1&client_secret=secret1&redirect_uri=http://127.0.0.1:5200/bye&token={session.gxTpr_Token}&state=s1&server_ip=1&repository={Gam.Repository}" );
		Assert.Equal( "http://127.0.0.1:5200/bye?state=s1", Answer( http ) );
		Assert.Equal( "E", Status( session ) );
	}

	/// <summary>
	/// remote-client ends the sessions that carry the external token. An unknown client gets error
	/// 3 and leaves the session active. With key, the encrypted redirect_uri and state win over the
	/// plain ones, as the answer to /back with s3 shows.
	/// </summary>
	[Theory]
	[InlineData( "client_id=remote-client", "http://127.0.0.1:5200/bye?state=s2", "E" )]
	[InlineData( "client_id=nobody", "{\"error_code\":3,", "A" )]
	[InlineData( "client_id=remote-client&key=", "http://127.0.0.1:5200/back?state=s3", "E" )]
	public void SignOutAsClientOfARemoteServerEndsTheSessionsOfItsExternalToken( string parameters, string answer, string status )
	{
		string external = Guid.NewGuid( ).ToString( "N" );
		var session = Session( external );
		// The third case's key is built here because it must contain the external token created
		// for this test.
		if ( parameters.EndsWith( "key=" ) )
			parameters += Gam.Encrypt( $"redirect_uri=http://127.0.0.1:5200/back&token={external}&state=s3", "5f2b8c1d9e4a7360b1c2d3e4f5a69788" );
		var http = Gam.Run( $"oauth=signout&{parameters}&redirect_uri=http://127.0.0.1:5200/bye&token={external}&state=s2&server_ip=0&repository={Gam.Repository}" );
		Assert.StartsWith( answer, Answer( http ) );
		Assert.Equal( status, Status( session ) );
	}

	[Theory]
	[InlineData( true )]
	[InlineData( false )]
	public void ExpireEndsTheSessionsOfTheBearerTokenAndAnswersNothing( bool withHeader )
	{
		// Expire answers an empty 200 either way, but it ends the session only when the Bearer
		// header names that session's token.
		var session = Session( );
		var http = Gam.Run( $"oauth=expire&repository={Gam.Repository}&server_ip=1", headers: withHeader ? new( ) { ["Authorization"] = "Bearer " + session.gxTpr_Token } : null );
		Assert.Equal( ( 200, "" ), ( http.Response.StatusCode, Answer( http ) ) );
		Assert.Equal( withHeader ? "E" : "A", Status( session ) );
	}

	[Fact]
	public void SamlSignOutReturnsToTheLoginsFromUrl( )
	{
		string state = Gam.LoginTmp( "saml20", "SMLSTD", fromUrl: "http://127.0.0.1:5000/bye" );
		// saml=signout redirects to the fromUrl of the login named by state.
		Assert.Equal( "http://127.0.0.1:5000/bye", Answer( Gam.Run( $"saml=signout&state={state}" ) ) );
	}

	[Fact]
	public void SubmitRunsTheCallbackInTheBackgroundWithTheCallersRequestAndSession( )
	{
		string state = Gam.LoginTmp( "apple", "APPSTD" );
		// State and code arrive as a form, so the callback must read them from the request that
		// the context holds.
		var context = new GxContext( Gam.Request( "", new( ) { ["state"] = state, ["code"] = "submit" } ) );
		new gamexternalauthenticationinput( context ).executeSubmit( "" );
		// executeSubmit returns before the work is done, so the test polls the session up to 100
		// times at 100 ms, about ten seconds.
		for ( int i = 0; i < 100 && context.GetSession( ).Get( "GAMSession" ) == ""; i++ )
			Thread.Sleep( 100 );
		Assert.True( gamdata.Read( "Session", context.GetSession( ).Get( "GAMSession" ), new SdtSessionSDT( ) ) );
	}
}
