using System.Runtime.CompilerServices;
using GeneXus.Application;
using GeneXus.Security.API;
using Microsoft.AspNetCore.Http;

// Runs the procedure as the host joins it, against a copy of the GAM data.
public static class Gam
{
	public static readonly string Data = Path.Combine( Path.GetTempPath( ), "gam-tests-" + Guid.NewGuid( ).ToString( "N" ) );

	[ModuleInitializer]
	internal static void Init( )
	{
		foreach ( string file in Directory.GetFiles( Path.Combine( Root( ), "GAM" ), "*.json", SearchOption.AllDirectories ) )
		{
			string copy = Path.Combine( Data, Path.GetRelativePath( Path.Combine( Root( ), "GAM" ), file ) );
			Directory.CreateDirectory( Path.GetDirectoryName( copy ) );
			File.Copy( file, copy );
		}
		Environment.SetEnvironmentVariable( "GAM_DATA", Data );
	}

	static string Root( )
	{
		string dir = AppContext.BaseDirectory;
		while ( !Directory.Exists( Path.Combine( dir, "GAM" ) ) )
			dir = Path.GetDirectoryName( dir );
		return dir;
	}

	public static HttpContext Request( string query, Dictionary<string, string> form = null, Dictionary<string, string> headers = null )
	{
		var http = new DefaultHttpContext( );
		http.Request.QueryString = new QueryString( query == "" ? "" : "?" + query );
		http.Response.Body = new MemoryStream( );
		if ( form != null )
		{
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
		if ( context == null )
			context = new GxContext( http );
		else
			context.HttpContext = http;
		new gamexternalauthenticationinput( context ).execute( query );
		return http;
	}

	public static string Body( HttpContext http ) => System.Text.Encoding.UTF8.GetString( ( (MemoryStream)http.Response.Body ).ToArray( ) );

	public static string Log( string name ) => File.Exists( Path.Combine( Data, name ) ) ? File.ReadAllText( Path.Combine( Data, name ) ) : "";
}
