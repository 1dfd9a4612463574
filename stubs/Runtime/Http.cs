// Stand-in for the runtime library: web session, HTTP request and HTTP response wrappers.
using System;
using System.Collections.Generic;
using GeneXus.Application;
using Microsoft.AspNetCore.Http;

namespace GeneXus.Http
{
	public interface IGxSession
	{
		string Get( string key );
		void Set( string key , string value );
		void Remove( string key );
	}

	public class GxWebSession : IGxSession
	{
		readonly ISession s;
		public GxWebSession( ISession session ) { s = session; }
		public string Get( string key ) => s.GetString( key ) ?? "";
		public void Set( string key , string value ) => s.SetString( key , value ?? "" );
		public void Remove( string key ) => s.Remove( key );
	}

	public class GxMemorySession : IGxSession
	{
		readonly Dictionary<string, string> d = new( );
		public string Get( string key ) { lock ( d ) return d.TryGetValue( key , out string v ) ? v : ""; }
		public void Set( string key , string value ) { lock ( d ) d[ key ] = value ?? ""; }
		public void Remove( string key ) { lock ( d ) d.Remove( key ); }
	}
}

namespace GeneXus.Http.Server
{
	public class GxHttpRequest
	{
		readonly IGxContext c;
		public GxHttpRequest( IGxContext context ) { c = context; }
		HttpRequest R => c.HttpContext.Request;
		public string BaseURL => $"{R.Scheme}://{R.Host}{R.PathBase}/";
		public string ScriptName { get { string p = R.Path.Value ?? ""; return p.StartsWith( '/' ) ? p[ 1.. ] : p; } }
		public string QueryString { get { string q = R.QueryString.Value ?? ""; return q.StartsWith( '?' ) ? q[ 1.. ] : q; } }
		public string GetValue( string name ) => ( R.HasFormContentType ? R.ReadFormAsync( ).GetAwaiter( ).GetResult( )[ name ] : R.Query[ name ] ).ToString( );
		public string GetHeader( string name ) => R.Headers[ name ].ToString( );
	}

	public class GxHttpResponse
	{
		readonly IGxContext c;
		public GxHttpResponse( IGxContext context ) { c = context; }
		public HttpResponse Response => c.HttpContext.Response;
		public void AppendHeader( string name , string value )
		{
			if ( string.Equals( name , "Content-Type" , StringComparison.OrdinalIgnoreCase ) ) Response.ContentType = value;
			else Response.Headers[ name ] = value;
		}
		public void AddString( string s ) => Response.WriteAsync( s ?? "" ).GetAwaiter( ).GetResult( );
	}
}
