/*
 * Input to executeeventsubscriptions. The event name selects the subscriptions, and the JSON text
 * is handed unchanged to each handler's execute.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtExecuteEventSubscriptions_IN : GxUserType
	{
		public SdtExecuteEventSubscriptions_IN( ) { }
		public SdtExecuteEventSubscriptions_IN( IGxContext context ) { }
		[DataMember( Name = "Event" )] public string gxTpr_Event { get; set; } = "";
		[DataMember( Name = "Input_json" )] public string gxTpr_Input_json { get; set; } = "";
	}
}
