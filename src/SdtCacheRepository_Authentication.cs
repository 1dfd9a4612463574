/*
 * Describes one authentication type of a repository as an entry of
 * SdtCacheRepository.gxTpr_Authentications, with its client credentials, endpoint URLs and a
 * nested remote-server part. All strings start empty, and the nested part starts as a new object.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtCacheRepository_Authentication : GxUserType
	{
		public SdtCacheRepository_Authentication( ) { }
		public SdtCacheRepository_Authentication( IGxContext context ) { }
		[DataMember( Name = "Clientid" )] public string gxTpr_Clientid { get; set; } = "";
		[DataMember( Name = "Clientsecret" )] public string gxTpr_Clientsecret { get; set; } = "";
		[DataMember( Name = "Description" )] public string gxTpr_Description { get; set; } = "";
		/// <summary>
		/// Never null after construction, so its Clientid and Remoteserverkey can be read even when
		/// nothing has been set.
		/// </summary>
		[DataMember( Name = "Gamremote" )] public SdtCacheRepository_Authentication_Gamremote gxTpr_Gamremote { get; set; } = new SdtCacheRepository_Authentication_Gamremote( );
		[DataMember( Name = "Impersonate" )] public string gxTpr_Impersonate { get; set; } = "";
		[DataMember( Name = "Name" )] public string gxTpr_Name { get; set; } = "";
		[DataMember( Name = "Tokenurl" )] public string gxTpr_Tokenurl { get; set; } = "";
		[DataMember( Name = "Type" )] public string gxTpr_Type { get; set; } = "";
		[DataMember( Name = "Userinfourl" )] public string gxTpr_Userinfourl { get; set; } = "";
	}
}
