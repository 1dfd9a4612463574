/*
 * Holds a repository's settings as one DataContract GxUserType, with its applications,
 * authentication types and event subscriptions as nested collections. executeeventsubscriptions
 * walks Eventsubscriptions to find the handlers for an event, and
 * gamauthenticationuserexecuteevents passes the repository through to it. Collections and nested
 * objects start empty rather than null.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtCacheRepository : GxUserType
	{
		public SdtCacheRepository( ) { }
		public SdtCacheRepository( IGxContext context ) { }
		[DataMember( Name = "Anonymoususerguid" )] public string gxTpr_Anonymoususerguid { get; set; } = "";
		[DataMember( Name = "Applications" )] public GXBaseCollection<SdtApplicationSDT> gxTpr_Applications { get; set; } = new GXBaseCollection<SdtApplicationSDT>( );
		[DataMember( Name = "Authentications" )] public GXBaseCollection<SdtCacheRepository_Authentication> gxTpr_Authentications { get; set; } = new GXBaseCollection<SdtCacheRepository_Authentication>( );
		[DataMember( Name = "Connectionname" )] public string gxTpr_Connectionname { get; set; } = "";
		[DataMember( Name = "Defaultroleid" )] public long gxTpr_Defaultroleid { get; set; }
		[DataMember( Name = "Enabletracing" )] public short gxTpr_Enabletracing { get; set; }
		/// <summary>
		/// Each entry pairs an event name with a class name. Several entries may share one event,
		/// and every matching entry is run.
		/// </summary>
		[DataMember( Name = "Eventsubscriptions" )] public GXBaseCollection<SdtCacheRepository_Eventsubscription> gxTpr_Eventsubscriptions { get; set; } = new GXBaseCollection<SdtCacheRepository_Eventsubscription>( );
		[DataMember( Name = "Guid" )] public string gxTpr_Guid { get; set; } = "";
		/// <summary>
		/// A number, distinct from the Guid above. gamendsessionsbytoken compares a session's
		/// Repositoryid with a repository number that its caller passes in separately.
		/// </summary>
		[DataMember( Name = "Id" )] public long gxTpr_Id { get; set; }
		[DataMember( Name = "Loginurl" )] public string gxTpr_Loginurl { get; set; } = "";
		[DataMember( Name = "Namespace" )] public string gxTpr_Namespace { get; set; } = "";
		[DataMember( Name = "Oauthprotocols" )] public GxSimpleCollection<string> gxTpr_Oauthprotocols { get; set; } = new GxSimpleCollection<string>( );
		[DataMember( Name = "Requiredemail" )] public bool gxTpr_Requiredemail { get; set; }
		[DataMember( Name = "Securitypolicy" )] public SdtSecurityPolicySDT gxTpr_Securitypolicy { get; set; } = new SdtSecurityPolicySDT( );
	}
}
