/*
 * An error returned by a remote server. Unlike the other types here, its DataMember names are
 * lower-case with underscores (error_code, error_message).
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtGAMGAMRemoteErrorSDT : GxUserType
	{
		public SdtGAMGAMRemoteErrorSDT( ) { }
		public SdtGAMGAMRemoteErrorSDT( IGxContext context ) { }
		[DataMember( Name = "error_code" )] public long gxTpr_Error_code { get; set; }
		[DataMember( Name = "error_message" )] public string gxTpr_Error_message { get; set; } = "";
	}
}
