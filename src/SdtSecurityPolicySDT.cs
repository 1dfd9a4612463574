/*
 * A security policy's number and OAuth token expiry, nested in SdtCacheRepository; both are longs
 * that start at zero.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtSecurityPolicySDT : GxUserType
	{
		public SdtSecurityPolicySDT( ) { }
		public SdtSecurityPolicySDT( IGxContext context ) { }
		[DataMember( Name = "Id" )] public long gxTpr_Id { get; set; }
		[DataMember( Name = "Oauthtokenexpire" )] public long gxTpr_Oauthtokenexpire { get; set; }
	}
}
