/*
 * Holds the result of an external authentication: access, refresh and ID tokens, expiry, scope,
 * application data, initial properties, and a list of per-type responses. The list and every
 * string start empty, so a fresh instance holds no null members.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtGAMExternalAuthenticationOutputSDT : GxUserType
	{
		public SdtGAMExternalAuthenticationOutputSDT( ) { }
		public SdtGAMExternalAuthenticationOutputSDT( IGxContext context ) { }
		[DataMember( Name = "Access_token" )] public string gxTpr_Access_token { get; set; } = "";
		[DataMember( Name = "Application_data" )] public string gxTpr_Application_data { get; set; } = "";
		[DataMember( Name = "Events" )] public GXBaseCollection<SdtExternalAuthenticationResponseSDT> gxTpr_Events { get; set; } = new GXBaseCollection<SdtExternalAuthenticationResponseSDT>( );
		/// <summary>
		/// A long that stays zero until set; this type fixes no unit for it.
		/// </summary>
		[DataMember( Name = "Expires_in" )] public long gxTpr_Expires_in { get; set; }
		[DataMember( Name = "Id_token" )] public string gxTpr_Id_token { get; set; } = "";
		[DataMember( Name = "Initial_properties" )] public string gxTpr_Initial_properties { get; set; } = "";
		[DataMember( Name = "Refresh_token" )] public string gxTpr_Refresh_token { get; set; } = "";
		[DataMember( Name = "Scope" )] public string gxTpr_Scope { get; set; } = "";
	}
}
