/*
 * Edge cases of input handling. A callback without state answers error 88 as JSON with status 417
 * and logs it. A parameter pair is split at its first '=', and URL decoding turns '+' into a
 * space. An Authorization header loses a Bearer or OAuth scheme and surrounding spaces, while
 * Basic stays as it is and gives error 22.
 */
using GeneXus.Application;
using GeneXus.Security.API;
using GeneXus.Utils;
using Xunit;

public class InputTests
{
	[Fact]
	public void CallbackWithoutStateAnswers88AsJsonAndLogsIt( )
	{
		var http = Gam.Run( "code=abc" );
		Assert.Equal( 417, http.Response.StatusCode );
		Assert.Equal( "application/json", http.Response.ContentType );
		Assert.Equal( "{\"error_code\":88,\"error_message\":\"The request parameters are not valid.\"}", Gam.Body( http ) );
		Assert.Contains( "\"Code\":88", Gam.Log( "RepositoryError.log" ) );
	}

	[Fact]
	public void ParametersSplitAtFirstEqualsAndDecode( )
	{
		var context = new GxContext( );
		// The value keeps its later '=' signs, because only the first one splits the pair.
		new gamsplitparm( context ).execute( "redirect_uri=http://c/cb?a=b=c", out GxSimpleCollection<string> pair );
		Assert.Equal( 2, pair.Count );
		Assert.Equal( "http://c/cb?a=b=c", pair.GetString( 2 ) );
		new gamsplitparm( context ).execute( "flag", out pair );
		Assert.Equal( 1, pair.Count );
		// %20 and '+' become spaces, while %2B and %3D become '+' and '=', giving "a b c+=".
		new gamurldecode( context ).execute( "a%20b+c%2B%3D", out string decoded );
		Assert.Equal( "a b c+=", decoded );
	}

	[Theory]
	[InlineData( "Bearer abc", "abc", 0 )]
	[InlineData( "OAuth  abc ", "abc", 0 )]
	[InlineData( "abc", "abc", 0 )]
	[InlineData( "Basic abc", "Basic abc", 22 )]
	public void AuthorizationHeaderLosesItsScheme( string header, string token, long code )
	{
		new cleanaccesstoken( new GxContext( ) ).execute( ref header, out GXBaseCollection<SdtErrorSDT> errors );
		Assert.Equal( token, header );
		Assert.Equal( code, errors.Count == 0 ? 0 : errors.Item( 1 ).gxTpr_Code );
	}
}
