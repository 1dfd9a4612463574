/*
 * Holds four user checks as flags: active, blocked, deleted and same namespace. All start false,
 * so until filled in, a fresh instance reports an inactive user in another namespace.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtGAMGetUserDataValid_SDT : GxUserType
	{
		public SdtGAMGetUserDataValid_SDT( ) { }
		public SdtGAMGetUserDataValid_SDT( IGxContext context ) { }
		[DataMember( Name = "Isactive" )] public bool gxTpr_Isactive { get; set; }
		[DataMember( Name = "Isblocked" )] public bool gxTpr_Isblocked { get; set; }
		[DataMember( Name = "Isdeleted" )] public bool gxTpr_Isdeleted { get; set; }
		[DataMember( Name = "Issamenamespace" )] public bool gxTpr_Issamenamespace { get; set; }
	}
}
