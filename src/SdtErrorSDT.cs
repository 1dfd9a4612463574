/*
 * One error, as a numeric code and its message. cleanaccesstoken adds code 22 with its looked-up
 * text, and gamconcaterrors merges lists of these.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtErrorSDT : GxUserType
	{
		public SdtErrorSDT( ) { }
		public SdtErrorSDT( IGxContext context ) { }
		[DataMember( Name = "Code" )] public long gxTpr_Code { get; set; }
		[DataMember( Name = "Message" )] public string gxTpr_Message { get; set; } = "";
	}
}
