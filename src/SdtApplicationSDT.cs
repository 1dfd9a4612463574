/*
 * Describes one application as a DataContract GxUserType. SdtCacheRepository keeps a list of them,
 * and SdtGAMExternalAuthenticatinInputSDT carries one. Strings start empty, the callback URL list
 * starts as an empty collection, and numbers and flags start at zero and false.
 */
using System;
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtApplicationSDT : GxUserType
	{
		public SdtApplicationSDT( ) { }
		public SdtApplicationSDT( IGxContext context ) { }
		[DataMember( Name = "Clientaccessuniquebyuser" )] public bool gxTpr_Clientaccessuniquebyuser { get; set; }
		[DataMember( Name = "Clientallowremoteauthentication" )] public bool gxTpr_Clientallowremoteauthentication { get; set; }
		/// <summary>
		/// An empty collection, not null, so a loop over it does nothing when no URL is set.
		/// </summary>
		[DataMember( Name = "Clientcallbackurls" )] public GxSimpleCollection<string> gxTpr_Clientcallbackurls { get; set; } = new GxSimpleCollection<string>( );
		[DataMember( Name = "Clientencryptionkey" )] public string gxTpr_Clientencryptionkey { get; set; } = "";
		[DataMember( Name = "Clientid" )] public string gxTpr_Clientid { get; set; } = "";
		/// <summary>
		/// Starts at DateTime.MinValue, since a DateTime cannot be null.
		/// </summary>
		[DataMember( Name = "Clientrevoked" )] public DateTime gxTpr_Clientrevoked { get; set; } = DateTime.MinValue;
		[DataMember( Name = "Clientsecret" )] public string gxTpr_Clientsecret { get; set; } = "";
		[DataMember( Name = "Guid" )] public string gxTpr_Guid { get; set; } = "";
		[DataMember( Name = "Id" )] public long gxTpr_Id { get; set; }
		[DataMember( Name = "Ssorestenable" )] public bool gxTpr_Ssorestenable { get; set; }
		[DataMember( Name = "Ssorestmode" )] public string gxTpr_Ssorestmode { get; set; } = "";
	}
}
