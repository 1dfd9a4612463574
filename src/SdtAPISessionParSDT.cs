/*
 * Carries a session's parameters as a DataContract GxUserType, so each property travels under its
 * DataMember name. Most fields match those of SdtSessionSDT, and it nests the same
 * SdtGAMSessionJSON_SDT and SdtUserSDT types.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtAPISessionParSDT : GxUserType
	{
		public SdtAPISessionParSDT( ) { }
		/// <summary>
		/// The context argument is not kept. Both constructors leave each member at its
		/// initializer: empty strings, zero numbers, false flags and fresh nested objects.
		/// </summary>
		public SdtAPISessionParSDT( IGxContext context ) { }
		[DataMember( Name = "Accesstoken" )] public string gxTpr_Accesstoken { get; set; } = "";
		[DataMember( Name = "Applicationid" )] public long gxTpr_Applicationid { get; set; }
		[DataMember( Name = "Authenticationtype" )] public string gxTpr_Authenticationtype { get; set; } = "";
		[DataMember( Name = "Authenticationtypename" )] public string gxTpr_Authenticationtypename { get; set; } = "";
		[DataMember( Name = "Externalexpires" )] public long gxTpr_Externalexpires { get; set; }
		[DataMember( Name = "Externalrefreshtoken" )] public string gxTpr_Externalrefreshtoken { get; set; } = "";
		[DataMember( Name = "Externaltoken" )] public string gxTpr_Externaltoken { get; set; } = "";
		[DataMember( Name = "Idtoken" )] public string gxTpr_Idtoken { get; set; } = "";
		[DataMember( Name = "Isloginfromgamremote" )] public bool gxTpr_Isloginfromgamremote { get; set; }
		[DataMember( Name = "Mode" )] public string gxTpr_Mode { get; set; } = "";
		[DataMember( Name = "Rememberuser" )] public bool gxTpr_Rememberuser { get; set; }
		[DataMember( Name = "Scope" )] public string gxTpr_Scope { get; set; } = "";
		/// <summary>
		/// Starts as a new, empty object rather than null, so its fields can be read or set without
		/// a null check.
		/// </summary>
		[DataMember( Name = "Sessionjson" )] public SdtGAMSessionJSON_SDT gxTpr_Sessionjson { get; set; } = new SdtGAMSessionJSON_SDT( );
		[DataMember( Name = "Shareddata" )] public string gxTpr_Shareddata { get; set; } = "";
		[DataMember( Name = "Type" )] public short gxTpr_Type { get; set; }
		[DataMember( Name = "User" )] public SdtUserSDT gxTpr_User { get; set; } = new SdtUserSDT( );
	}
}
