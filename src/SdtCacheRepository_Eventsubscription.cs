/*
 * Pairs an event name with the namespace-qualified name of its handler class.
 * executeeventsubscriptions runs that class when the event names compare equal.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtCacheRepository_Eventsubscription : GxUserType
	{
		public SdtCacheRepository_Eventsubscription( ) { }
		public SdtCacheRepository_Eventsubscription( IGxContext context ) { }
		[DataMember( Name = "Classname" )] public string gxTpr_Classname { get; set; } = "";
		[DataMember( Name = "Event" )] public string gxTpr_Event { get; set; } = "";
	}
}
