// Stand-in for the runtime library: string, number, date and logging helpers.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using GeneXus.Application;

namespace GeneXus.Utils
{
	public static class StringUtil
	{
		static string N( string s ) => s ?? "";
		public static string Substring( string s , int start , int len )
		{
			s = N( s );
			int i = Math.Max( start , 1 ) - 1;
			return i >= s.Length || len <= 0 ? "" : s.Substring( i , Math.Min( len , s.Length - i ) );
		}
		public static int StringSearch( string s , string find , int start )
		{
			s = N( s );
			int i = Math.Max( start , 1 ) - 1;
			return string.IsNullOrEmpty( find ) || i > s.Length ? 0 : s.IndexOf( find , i , StringComparison.Ordinal ) + 1;
		}
		public static int StrCmp( string a , string b ) => Math.Sign( string.CompareOrdinal( RTrim( a ) , RTrim( b ) ) );
		public static string Trim( string s ) => N( s ).Trim( );
		public static string RTrim( string s ) => N( s ).TrimEnd( );
		public static string Lower( string s ) => N( s ).ToLowerInvariant( );
		public static string StringReplace( string s , string oldValue , string newValue ) => string.IsNullOrEmpty( oldValue ) ? N( s ) : N( s ).Replace( oldValue , N( newValue ) );
		public static string Str( decimal value , int length , int decimals )
		{
			decimals = Math.Clamp( decimals , 0 , 28 );
			return Math.Round( value , decimals , MidpointRounding.AwayFromZero ).ToString( "F" + decimals , CultureInfo.InvariantCulture ).PadLeft( length );
		}
		public static string BoolToStr( bool b ) => b ? "true" : "false";
		public static string Format( string fmt , string p1 , string p2 , string p3 , string p4 , string p5 , string p6 , string p7 , string p8 , string p9 )
		{
			string[] p = { p1 , p2 , p3 , p4 , p5 , p6 , p7 , p8 , p9 };
			return Regex.Replace( N( fmt ) , "%([1-9])" , m => N( p[ m.Groups[ 1 ].Value[ 0 ] - '1' ] ) );
		}
		public static bool StartsWith( string s , string prefix ) => N( s ).StartsWith( N( prefix ) , StringComparison.Ordinal );
	}

	public static class GxRegex
	{
		public static GxSimpleCollection<string> Split( string s , string pattern )
		{
			GxSimpleCollection<string> c = new( );
			foreach ( string p in Regex.Split( s ?? "" , pattern ?? "" ) ) c.Add( p );
			return c;
		}
	}

	public static class NumberUtil
	{
		public static decimal Val( string s , string decimalPoint )
		{
			s = ( s ?? "" ).Trim( );
			string dp = string.IsNullOrEmpty( decimalPoint ) ? "." : decimalPoint;
			StringBuilder b = new( );
			int i = 0;
			bool dig = false, dot = false;
			if ( i < s.Length && ( s[ i ] == '-' || s[ i ] == '+' ) ) b.Append( s[ i++ ] );
			while ( i < s.Length )
			{
				if ( char.IsAsciiDigit( s[ i ] ) ) { b.Append( s[ i++ ] ); dig = true; }
				else if ( !dot && string.CompareOrdinal( s , i , dp , 0 , dp.Length ) == 0 ) { b.Append( '.' ); i += dp.Length; dot = true; }
				else break;
			}
			return dig && decimal.TryParse( b.ToString( ) , NumberStyles.Number , CultureInfo.InvariantCulture , out decimal d ) ? d : 0;
		}
	}

	public static class DateTimeUtil
	{
		public static DateTime Now( IGxContext context )
		{
			DateTime n = DateTime.Now;
			return n.AddTicks( -( n.Ticks % TimeSpan.TicksPerSecond ) );
		}
	}

	public static class GXUtil
	{
		public static void SaveToEventLog( string source , Exception e ) => Console.Error.WriteLine( $"{source}: {e?.GetType( ).Name}: {e?.Message}" );
	}
}
