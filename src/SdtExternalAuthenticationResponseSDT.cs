/*
 * Holds one authentication response together with its authentication type name and a GAM token. It
 * is the element type of SdtGAMExternalAuthenticationOutputSDT.gxTpr_Events, and all three strings
 * start empty.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtExternalAuthenticationResponseSDT : GxUserType
	{
		public SdtExternalAuthenticationResponseSDT( ) { }
		public SdtExternalAuthenticationResponseSDT( IGxContext context ) { }
		[DataMember( Name = "Authenticationtypename" )] public string gxTpr_Authenticationtypename { get; set; } = "";
		[DataMember( Name = "Gamtoken" )] public string gxTpr_Gamtoken { get; set; } = "";
		[DataMember( Name = "Response" )] public string gxTpr_Response { get; set; } = "";
	}
}
