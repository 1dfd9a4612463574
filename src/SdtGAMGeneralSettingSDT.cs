/*
 * A single tracing setting held as a short, like the Enabletracing member of SdtCacheRepository;
 * it starts at zero.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtGAMGeneralSettingSDT : GxUserType
	{
		public SdtGAMGeneralSettingSDT( ) { }
		public SdtGAMGeneralSettingSDT( IGxContext context ) { }
		[DataMember( Name = "Enabletracing" )] public short gxTpr_Enabletracing { get; set; }
	}
}
