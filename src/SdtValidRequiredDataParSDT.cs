/*
 * One flag, Requiredemail, with the same name SdtCacheRepository uses; it starts false.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtValidRequiredDataParSDT : GxUserType
	{
		public SdtValidRequiredDataParSDT( ) { }
		public SdtValidRequiredDataParSDT( IGxContext context ) { }
		[DataMember( Name = "Requiredemail" )] public bool gxTpr_Requiredemail { get; set; }
	}
}
