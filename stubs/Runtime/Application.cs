// Stand-in for the runtime library: the execution context and its data stores.
using System;
using System.Collections.Concurrent;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Http;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;

namespace GeneXus.Application
{
	public interface IGxContext
	{
		HttpContext HttpContext { get; set; }
		IGxDataStore GetDataStore( string name );
		void SetDefaultTheme( string theme , bool b );
		void SetSubmitInitialConfig( IGxContext caller );
		void StatusMessage( string s );
		string GetMessage( string id , string lang );
		bool isAjaxRequest( );
		int wjLocDisableFrm { get; set; }
		void CloseConnections( );
		void RollbackDataStores( string pgm , IDataStoreProvider provider );
		IGxSession GetSession( );
		short Gx_err { get; set; }
	}

	public class GxDataStore : IGxDataStore
	{
		public GxDataStore( string name ) { Name = name; }
		public string Name { get; }
	}

	public class GxContext : IGxContext
	{
		readonly ConcurrentDictionary<string, IGxDataStore> stores = new( );
		IGxSession session;
		public GxContext( ) : this( new DefaultHttpContext( ) ) { }
		public GxContext( HttpContext httpContext ) { HttpContext = httpContext; }
		public HttpContext HttpContext { get; set; }
		public int wjLocDisableFrm { get; set; }
		public short Gx_err { get; set; }
		public IGxDataStore GetDataStore( string name ) => stores.GetOrAdd( name ?? "" , n => new GxDataStore( n ) );
		public void SetDefaultTheme( string theme , bool b ) { }
		public void SetSubmitInitialConfig( IGxContext caller )
		{
			HttpContext = caller.HttpContext;
			lock ( stores ) session = caller.GetSession( );
		}
		public void StatusMessage( string s ) => Console.WriteLine( s );
		/// <summary>
		/// This stub returns the id unchanged, whereas the GeneXus runtime looks up the message
		/// text for the language.
		/// </summary>
		public string GetMessage( string id , string lang ) => id;
		public bool isAjaxRequest( ) => HttpContext?.Request.Headers[ "X-Requested-With" ].ToString( ) == "XMLHttpRequest";
		/// <summary>
		/// These do nothing in this stub, whereas the GeneXus runtime closes or rolls back the data
		/// store connections.
		/// </summary>
		public void CloseConnections( ) { }
		public void RollbackDataStores( string pgm , IDataStoreProvider provider ) { }
		public IGxSession GetSession( )
		{
			lock ( stores )
			{
				if ( session == null )
				{
					ISession s = HttpContext?.Features.Get<ISessionFeature>( )?.Session;
					session = s != null ? new GxWebSession( s ) : new GxMemorySession( );
				}
				return session;
			}
		}
	}
}
