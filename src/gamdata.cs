/*
 * Folder, Read, Write and Keys form a file store under one base folder, with Kind as the subfolder
 * and Key as the file name. Log appends timestamped lines in the base folder itself.
 */
using System;
using System.IO;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	/// <summary>
	/// The GAM data: one JSON file a record, in the folder that GAM_DATA names, else GAM under the
	/// current directory.
	/// </summary>
	public static class gamdata
	{
		public static string Folder( )
		{
			// Looked up on every call, so each method follows the current GAM_DATA value.
			return Environment.GetEnvironmentVariable( "GAM_DATA") ?? Path.Combine( Directory.GetCurrentDirectory( ), "GAM");
		}

		public static bool Read( string aP0_Kind ,
		                         string aP1_Key ,
		                         GxUserType aP2_Record )
		{
			string path = Path.Combine( Folder( ), aP0_Kind, aP1_Key + ".json");
			// Returns false when the file is absent, without touching the record; otherwise
			// returns the result of FromJSonString.
			return File.Exists( path) && aP2_Record.FromJSonString( File.ReadAllText( path));
		}

		public static void Write( string aP0_Kind ,
		                          string aP1_Key ,
		                          GxUserType aP2_Record )
		{
			Directory.CreateDirectory( Path.Combine( Folder( ), aP0_Kind));
			// Creates the kind's folder first, then overwrites any earlier record with the same
			// key.
			File.WriteAllText( Path.Combine( Folder( ), aP0_Kind, aP1_Key + ".json"), aP2_Record.ToJSonString( false));
		}

		public static GxSimpleCollection<string> Keys( string aP0_Kind )
		{
			GxSimpleCollection<string> keys = new GxSimpleCollection<string>( );
			string folder = Path.Combine( Folder( ), aP0_Kind);
			if ( Directory.Exists( folder) )
			{
				foreach ( string path in Directory.GetFiles( folder, "*.json") )
				{
					// Keys are file names without .json, so each can be passed back to Read. A
					// missing folder yields an empty list.
					keys.Add( Path.GetFileNameWithoutExtension( path), 0);
				}
			}
			return keys;
		}

		public static void Log( string aP0_File ,
		                        string aP1_Text )
		{
			Directory.CreateDirectory( Folder( ));
			File.AppendAllText( Path.Combine( Folder( ), aP0_File), DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss ") + aP1_Text + Environment.NewLine);
		}

	}

}
