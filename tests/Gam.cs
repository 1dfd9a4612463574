/*
 * Shared helpers for the tests. When the module loads, every JSON file under the nearest GAM
 * folder is copied to a fresh temp folder, and that folder is named in GAM_DATA. Request builds a
 * DefaultHttpContext from a query, an optional form and headers, with a MemoryStream body that
 * Body reads back. Run wraps that request in a context and executes the input procedure with the
 * raw query. LoginTmp stores a pending login that a later callback completes by its state, Encrypt
 * builds a key parameter, and Log reads a file from the copied data.
 */
using System.Runtime.CompilerServices;
using GeneXus.Application;
using GeneXus.Security.API;
using Microsoft.AspNetCore.Http;

// Runs the procedure as the host joins it, against a copy of the GAM data.
public static class Gam
{
	/// <summary>
	/// A new folder for each test run, so repeated runs don't share stored data.
	/// </summary>
	public static readonly string Data = Path.Combine( Path.GetTempPath( ), "gam-tests-" + Guid.NewGuid( ).ToString( "N" ) );

	/// <summary>
	/// Runs once when the test assembly loads, so the copy exists and GAM_DATA is set before any
	/// test runs.
	/// </summary>
	[ModuleInitializer]
	internal static void Init( )
	{
		foreach ( string file in Directory.GetFiles( Path.Combine( Root( ), "GAM" ), "*.json", SearchOption.AllDirectories ) )
		{
			// Keeps the folder layout: GAM/a/b.json is copied to Data/a/b.json.
			string copy = Path.Combine( Data, Path.GetRelativePath( Path.Combine( Root( ), "GAM" ), file ) );
			Directory.CreateDirectory( Path.GetDirectoryName( copy ) );
			File.Copy( file, copy );
		}
		Environment.SetEnvironmentVariable( "GAM_DATA", Data );
	}

	static string Root( )
	{
		string dir = AppContext.BaseDirectory;
		// Walks up from the build output folder. If no ancestor has a GAM folder, GetDirectoryName
		// eventually gives null and Path.Combine throws.
		while ( !Directory.Exists( Path.Combine( dir, "GAM" ) ) )
			dir = Path.GetDirectoryName( dir );
		return dir;
	}

	public static HttpContext Request( string query, Dictionary<string, string> form = null, Dictionary<string, string> headers = null )
	{
		var http = new DefaultHttpContext( );
		// QueryString needs a leading '?' unless it is empty, so an empty query stays empty and
		// any other query gets the '?'.
		http.Request.QueryString = new QueryString( query == "" ? "" : "?" + query );
		// Replaces the default response body, which discards writes, so that Body can read what
		// the procedure wrote.
		http.Response.Body = new MemoryStream( );
		if ( form != null )
		{
			// Giving a form makes the request a POST with form content type, as a browser form
			// post would be.
			http.Request.Method = "POST";
			http.Request.ContentType = "application/x-www-form-urlencoded";
			http.Request.Form = new FormCollection( form.ToDictionary( p => p.Key, p => new Microsoft.Extensions.Primitives.StringValues( p.Value ) ) );
		}
		foreach ( var header in headers ?? new( ) )
			http.Request.Headers[header.Key] = header.Value;
		return http;
	}

	// Executes the procedure with the raw query string; a given context lends its web session.
	public static HttpContext Run( string query, GxContext context = null, Dictionary<string, string> form = null, Dictionary<string, string> headers = null )
	{
		var http = Request( query, form, headers );
		// Reusing one context is how tests chain an authorize request and the callback that
		// follows it in the same browser session; only the request is swapped.
		if ( context == null )
			context = new GxContext( http );
		else
			context.HttpContext = http;
		new gamexternalauthenticationinput( context ).execute( query );
		return http;
	}

	/// <summary>
	/// RepositoryTests expects this GUID to be the only repository, since an empty GUID resolves to
	/// it.
	/// </summary>
	public const string Repository = "8a4d4b3e-5d1c-4b2e-9f61-2c3b9a7e0d11";

	// Writes a login in progress, as the login that leads to the provider would; gives its state.
	public static string LoginTmp( string kind, string prefix, short sessionType = 1, string fromUrl = "http://127.0.0.1:5000/home", string clientLoginUrl = "", string clientState = "" )
	{
		// The state is the prefix, such as GOOSTD, followed by the 32 hex digits of a GUID. It is
		// also the key the record is stored under.
		string state = prefix + Guid.NewGuid( ).ToString( "N" );
		gamdata.Write( "LoginTmp", state, new SdtLoginTmpParSDT { gxTpr_Gamtokenstate = state, gxTpr_Sessiontype = sessionType, gxTpr_Authenticationtypename = kind, gxTpr_Fromurl = fromUrl, gxTpr_Applicationid = 1, gxTpr_Repositoryguid = Repository, gxTpr_Redirect_clientloginurl = clientLoginUrl, gxTpr_Clientstate = clientState } );
		return state;
	}

	// The client side of Decrypt64: AES-128 ECB with the key in hex, in base64, escaped for a query.
	public static string Encrypt( string text, string hexKey )
	{
		// Unlike Decrypt64, this accepts 24- and 32-byte keys as well; a key of any other length
		// throws.
		using var aes = System.Security.Cryptography.Aes.Create( );
		aes.Key = Convert.FromHexString( hexKey );
		// Escaping is needed because base64 can contain '+', '/' and '='. In a query, '+' would
		// otherwise read as a space.
		return Uri.EscapeDataString( Convert.ToBase64String( aes.EncryptEcb( System.Text.Encoding.UTF8.GetBytes( text ), System.Security.Cryptography.PaddingMode.PKCS7 ) ) );
	}

	/// <summary>
	/// The cast holds only for contexts built by Request, which always sets a MemoryStream body.
	/// </summary>
	public static string Body( HttpContext http ) => System.Text.Encoding.UTF8.GetString( ( (MemoryStream)http.Response.Body ).ToArray( ) );

	/// <summary>
	/// Gives an empty string when the procedure has not yet written that log.
	/// </summary>
	public static string Log( string name ) => File.Exists( Path.Combine( Data, name ) ) ? File.ReadAllText( Path.Combine( Data, name ) ) : "";
}
