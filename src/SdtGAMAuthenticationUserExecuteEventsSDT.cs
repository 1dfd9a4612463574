/*
 * Names the event that gamauthenticationuserexecuteevents raises for a user. An empty or all-blank
 * name means no subscription is run.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtGAMAuthenticationUserExecuteEventsSDT : GxUserType
	{
		public SdtGAMAuthenticationUserExecuteEventsSDT( ) { }
		public SdtGAMAuthenticationUserExecuteEventsSDT( IGxContext context ) { }
		[DataMember( Name = "Event" )] public string gxTpr_Event { get; set; } = "";
	}
}
