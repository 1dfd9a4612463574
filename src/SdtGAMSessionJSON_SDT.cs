/*
 * Nested in both SdtSessionSDT and SdtAPISessionParSDT, it keeps a session's initial properties
 * and SSO REST token as plain strings, empty until set.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtGAMSessionJSON_SDT : GxUserType
	{
		public SdtGAMSessionJSON_SDT( ) { }
		public SdtGAMSessionJSON_SDT( IGxContext context ) { }
		[DataMember( Name = "Initialproperties" )] public string gxTpr_Initialproperties { get; set; } = "";
		[DataMember( Name = "Tokenssorest" )] public string gxTpr_Tokenssorest { get; set; } = "";
	}
}
