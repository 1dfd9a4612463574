/*
 * Holds the client id and server key of a remote authentication server, nested in
 * SdtCacheRepository_Authentication; both start as empty strings.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtCacheRepository_Authentication_Gamremote : GxUserType
	{
		public SdtCacheRepository_Authentication_Gamremote( ) { }
		public SdtCacheRepository_Authentication_Gamremote( IGxContext context ) { }
		[DataMember( Name = "Clientid" )] public string gxTpr_Clientid { get; set; } = "";
		[DataMember( Name = "Remoteserverkey" )] public string gxTpr_Remoteserverkey { get; set; } = "";
	}
}
