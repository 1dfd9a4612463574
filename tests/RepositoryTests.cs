/*
 * Checks how requests are matched against the copied repository. The cases are a callback state
 * with no stored login, an authorize request with an unknown client, redirect URI or repository,
 * the lookup that fills in an empty repository GUID, the connection name check, exact callback URL
 * matching and the OAuth protocol switch. Each test either runs the whole procedure through
 * Gam.Run and reads the status and error code from the answer, or calls one procedure directly and
 * reads the first error code.
 */
using GeneXus.Application;
using GeneXus.Security.API;
using GeneXus.Utils;
using Xunit;

public class RepositoryTests
{
	/// <summary>
	/// This constant is named Guid, so the class must write System.Guid in full.
	/// </summary>
	const string Guid = Gam.Repository;
	/// <summary>
	/// One context shared by every test in the class.
	/// </summary>
	static readonly GxContext context = new GxContext( );

	static SdtCacheRepository Repository( )
	{
		string guid = Guid;
		new gamgetrepositoryandsetconnection( context ).execute( false, ref guid, out SdtCacheRepository repository, out GXBaseCollection<SdtErrorSDT> errors );
		Assert.Equal( 0, errors.Count );
		return repository;
	}

	/// <summary>
	/// Gives 0 when there is no error and the first error's code otherwise, so one assertion covers
	/// both cases.
	/// </summary>
	static long Code( GXBaseCollection<SdtErrorSDT> errors ) => errors.Count == 0 ? 0 : errors.Item( 1 ).gxTpr_Code;

	[Fact]
	public void CallbackWhoseStateMatchesNoLoginAnswersTheLoginStateError( )
	{
		// A GOOSTD prefix with a new GUID matches no stored login.
		var http = Gam.Run( "state=GOOSTD" + System.Guid.NewGuid( ).ToString( "N" ) + "&code=alice" );
		Assert.Equal( 417, http.Response.StatusCode );
		Assert.StartsWith( "{\"error_code\":12,", Gam.Body( http ) );
	}

	/// <summary>
	/// An unknown client gives 39 and an unlisted redirect_uri gives 15, both with status 417. An
	/// all-zero repository GUID is unknown and gives 401 with 10.
	/// </summary>
	[Theory]
	[InlineData( "client_id=nobody&redirect_uri=http://127.0.0.1:5200/callback&repository=" + Guid, 417, 39 )]
	[InlineData( "client_id=client1&redirect_uri=http://127.0.0.1:5200/other&repository=" + Guid, 417, 15 )]
	[InlineData( "client_id=client1&redirect_uri=http://127.0.0.1:5200/callback&repository=00000000-0000-0000-0000-000000000000", 401, 10 )]
	public void AuthorizeRequestIsCheckedAgainstRepositoryAndApplication( string parameters, int status, long code )
	{
		var http = Gam.Run( "oauth=auth&" + parameters + "&state=x" );
		Assert.Equal( status, http.Response.StatusCode );
		Assert.StartsWith( "{\"error_code\":" + code + ",", Gam.Body( http ) );
	}

	[Fact]
	public void EmptyRepositoryGuidGivesTheOnlyRepository( )
	{
		// The empty GUID is replaced in place through ref.
		string guid = "";
		new gamgetrepositoryandsetconnection( context ).execute( false, ref guid, out SdtCacheRepository repository, out GXBaseCollection<SdtErrorSDT> errors );
		Assert.Equal( Guid, guid );
		Assert.Equal( "Security", repository.gxTpr_Namespace );
	}

	/// <summary>
	/// An empty name and the repository's own connection name pass; any other name fails with 11
	/// and isOK false.
	/// </summary>
	[Theory]
	[InlineData( "", 0 )]
	[InlineData( "SecurityConnection", 0 )]
	[InlineData( "Elsewhere", 11 )]
	public void ConnectionNameMustBeOneThatARepositoryGives( string name, long code )
	{
		new setconnectioninternal( context ).execute( false, name, out bool isOK, out GXBaseCollection<SdtErrorSDT> errors );
		Assert.Equal( code == 0, isOK );
		Assert.Equal( code, Code( errors ) );
	}

	/// <summary>
	/// Matching is exact, so a path below a callback URL is refused with 15.
	/// </summary>
	[Theory]
	[InlineData( "http://127.0.0.1:5200/callback", 0 )]
	[InlineData( "http://127.0.0.1:5200/callback/more", 15 )]
	public void RedirectUriMustBeOneOfTheCallbackUrls( string uri, long code )
	{
		var repository = Repository( );
		new gamvalidappclientcallbackurl( context ).execute( repository, repository.gxTpr_Applications.Item( 1 ), uri, out GXBaseCollection<SdtErrorSDT> errors );
		Assert.Equal( code, Code( errors ) );
	}

	/// <summary>
	/// In this repository, protocol 3 passes and protocol 2 gives error 13.
	/// </summary>
	[Theory]
	[InlineData( 3, 0 )]
	[InlineData( 2, 13 )]
	public void OAuthProtocolMustBeEnabled( short protocol, long code )
	{
		new gamvalidrepositoryoauthprotocolenable( context ).execute( Repository( ), protocol, out GXBaseCollection<SdtErrorSDT> errors );
		Assert.Equal( code, Code( errors ) );
	}
}
