// Stand-in for the runtime library: collections, structured data types and their JSON form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using GeneXus.Application;

namespace GeneXus.Utils
{
	public interface IGxCollection : IEnumerable
	{
		Type ItemType { get; }
		void Clear( );
		void AddObject( object item );
	}

	public class GxSimpleCollection<T> : IGxCollection, IEnumerable<T>
	{
		readonly List<T> l = new( );
		public int Count => l.Count;
		public void Add( T item ) => l.Add( item );
		public void Add( T item , int index )
		{
			if ( index < 1 || index > l.Count ) l.Add( item );
			else l.Insert( index - 1 , item );
		}
		public T Item( int index ) => l[ index - 1 ];
		public string GetString( int index ) => index >= 1 && index <= l.Count ? l[ index - 1 ]?.ToString( ) ?? "" : "";
		public void Clear( ) => l.Clear( );
		public string ToJSonString( bool includeState ) => GxJson.Write( this );
		public bool FromJSonString( string json ) { Clear( ); return GxJson.Read( this , json ); }
		Type IGxCollection.ItemType => typeof( T );
		void IGxCollection.AddObject( object item ) => l.Add( ( T ) item );
		public IEnumerator<T> GetEnumerator( ) => l.GetEnumerator( );
		IEnumerator IEnumerable.GetEnumerator( ) => l.GetEnumerator( );
	}

	public class GXBaseCollection<T> : GxSimpleCollection<T> where T : GxUserType, new()
	{
		public GXBaseCollection( ) { }
		public GXBaseCollection( IGxContext context , string type , string nameSpace ) { }
	}

	public class GxUserType
	{
		public string ToJSonString( bool includeState ) => GxJson.Write( this );
		public string ToJSonString( bool includeState , bool includeNonInitialized ) => GxJson.Write( this );
		public bool FromJSonString( string json ) => GxJson.Read( this , json );
	}

	static class GxJson
	{
		static readonly JsonSerializerOptions O = new( ) { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static readonly CultureInfo IC = CultureInfo.InvariantCulture;
		const string DF = "yyyy-MM-ddTHH:mm:ss";

		static IEnumerable<(PropertyInfo p, string n)> Members( Type t ) =>
			from p in t.GetProperties( )
			let a = p.GetCustomAttribute<DataMemberAttribute>( )
			where a != null && p.CanRead && p.CanWrite && p.GetIndexParameters( ).Length == 0
			select (p, a.Name ?? p.Name);

		internal static string Write( object v ) => ToNode( v )?.ToJsonString( O ) ?? "null";

		internal static bool Read( object target , string json )
		{
			try { return Fill( target , JsonNode.Parse( json ?? "" ) ); }
			catch ( Exception ) { return false; }
		}

		static JsonNode ToNode( object v ) => v switch
		{
			null => null,
			string s => JsonValue.Create( s ),
			bool b => JsonValue.Create( b ),
			short x => JsonValue.Create( x ),
			int x => JsonValue.Create( x ),
			long x => JsonValue.Create( x ),
			decimal x => JsonValue.Create( x ),
			double x => JsonValue.Create( x ),
			DateTime d => JsonValue.Create( d.ToString( DF , IC ) ),
			GxUserType u => new JsonObject( Members( u.GetType( ) ).Select( m => KeyValuePair.Create( m.n , ToNode( m.p.GetValue( u ) ) ) ) ),
			IGxCollection c => new JsonArray( c.Cast<object>( ).Select( ToNode ).ToArray( ) ),
			_ => JsonValue.Create( v.ToString( ) )
		};

		static bool Fill( object target , JsonNode n )
		{
			if ( target is IGxCollection c )
			{
				if ( n is not JsonArray a ) return false;
				c.Clear( );
				foreach ( JsonNode e in a ) c.AddObject( Value( c.ItemType , e , null ) );
				return true;
			}
			if ( n is not JsonObject o ) return false;
			foreach ( (PropertyInfo p, string name) in Members( target.GetType( ) ) )
				if ( o.TryGetPropertyValue( name , out JsonNode v ) ) p.SetValue( target , Value( p.PropertyType , v , p.GetValue( target ) ) );
			return true;
		}

		static object Value( Type t , JsonNode n , object cur )
		{
			if ( typeof( GxUserType ).IsAssignableFrom( t ) || typeof( IGxCollection ).IsAssignableFrom( t ) )
			{
				cur ??= Activator.CreateInstance( t );
				if ( n != null ) Fill( cur , n );
				return cur;
			}
			cur ??= t.IsValueType ? Activator.CreateInstance( t ) : null;
			if ( n is not JsonValue v ) return cur;
			string s = v.GetValueKind( ) == JsonValueKind.String ? v.GetValue<string>( ) : v.ToJsonString( );
			try
			{
				if ( t == typeof( string ) ) return s;
				if ( t == typeof( bool ) ) return bool.Parse( s );
				if ( t == typeof( DateTime ) ) return DateTime.Parse( s , IC );
				if ( t == typeof( double ) ) return double.Parse( s , NumberStyles.Float , IC );
				return Convert.ChangeType( decimal.Parse( s , NumberStyles.Float , IC ) , t , IC );
			}
			catch ( Exception ) { return cur; }
		}
	}
}
