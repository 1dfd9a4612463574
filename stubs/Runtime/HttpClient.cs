// Stand-in for the runtime library: the HTTP client that calls the sign-in services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace GeneXus.Http.Client
{
	public class GxHttpClient
	{
		static readonly HttpClient client = new( );
		readonly List<KeyValuePair<string, string>> headers = new( ), variables = new( );
		string body = "";
		public int StatusCode { get; private set; }
		public void AddHeader( string name , string value ) => headers.Add( new( name , value ?? "" ) );
		// Form fields of a POST.
		public void AddVariable( string name , string value ) => variables.Add( new( name , value ?? "" ) );
		public void Execute( string method , string url )
		{
			try
			{
				using HttpRequestMessage request = new( new HttpMethod( method.ToUpperInvariant( ) ) , url );
				if ( variables.Count > 0 ) request.Content = new FormUrlEncodedContent( variables );
				foreach ( KeyValuePair<string, string> h in headers ) request.Headers.TryAddWithoutValidation( h.Key , h.Value );
				using HttpResponseMessage response = client.Send( request );
				StatusCode = ( int ) response.StatusCode;
				body = new StreamReader( response.Content.ReadAsStream( ) ).ReadToEnd( );
			}
			catch ( Exception e )
			{
				// A failed send gives status 0 and the error text as the body here. The GeneXus
				// client reports failures through ErrCode and ErrDescription.
				StatusCode = 0;
				body = e.Message;
			}
		}
		public override string ToString( ) => body;
	}
}
