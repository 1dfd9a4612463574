/*
 * Pairs an application number with a state string for a remote login. The number starts at zero
 * and the state starts empty.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtLoginGAMRemoteSDT : GxUserType
	{
		public SdtLoginGAMRemoteSDT( ) { }
		public SdtLoginGAMRemoteSDT( IGxContext context ) { }
		[DataMember( Name = "Applicationid" )] public long gxTpr_Applicationid { get; set; }
		[DataMember( Name = "State" )] public string gxTpr_State { get; set; } = "";
	}
}
