/*
 * Carries the client id and repository of an SSO REST token request. Both start as empty strings,
 * and nothing here checks them.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtGAMGenerateSSORestToken_SDT : GxUserType
	{
		public SdtGAMGenerateSSORestToken_SDT( ) { }
		public SdtGAMGenerateSSORestToken_SDT( IGxContext context ) { }
		[DataMember( Name = "Clientidssorest" )] public string gxTpr_Clientidssorest { get; set; } = "";
		[DataMember( Name = "Repositoryssorest" )] public string gxTpr_Repositoryssorest { get; set; } = "";
	}
}
