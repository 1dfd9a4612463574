/*
 * Gathers the inputs of an external authentication call in one DataContract GxUserType. These are
 * the application concerned, OAuth values such as access code, state, scope, tokens and redirect
 * URI, client credentials, repository names and error details. Every string starts empty, so an
 * absent value reads as an empty string rather than null, and the nested application starts as a
 * new SdtApplicationSDT.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtGAMExternalAuthenticatinInputSDT : GxUserType
	{
		public SdtGAMExternalAuthenticatinInputSDT( ) { }
		public SdtGAMExternalAuthenticatinInputSDT( IGxContext context ) { }
		/// <summary>
		/// Never null after construction, so its client settings can be read before any are filled
		/// in.
		/// </summary>
		[DataMember( Name = "Application" )] public SdtApplicationSDT gxTpr_Application { get; set; } = new SdtApplicationSDT( );
		[DataMember( Name = "Isoauthencryptado" )] public bool gxTpr_Isoauthencryptado { get; set; }
		[DataMember( Name = "Parm_accesscode" )] public string gxTpr_Parm_accesscode { get; set; } = "";
		[DataMember( Name = "Parm_clientid" )] public string gxTpr_Parm_clientid { get; set; } = "";
		[DataMember( Name = "Parm_clientsecret" )] public string gxTpr_Parm_clientsecret { get; set; } = "";
		[DataMember( Name = "Parm_errorcode" )] public string gxTpr_Parm_errorcode { get; set; } = "";
		[DataMember( Name = "Parm_errordsc" )] public string gxTpr_Parm_errordsc { get; set; } = "";
		/// <summary>
		/// Kept as a short rather than a bool, like Parm_isserverip below; both start at zero.
		/// </summary>
		[DataMember( Name = "Parm_firstcall" )] public short gxTpr_Parm_firstcall { get; set; }
		[DataMember( Name = "Parm_initialproperties" )] public string gxTpr_Parm_initialproperties { get; set; } = "";
		[DataMember( Name = "Parm_isserverip" )] public short gxTpr_Parm_isserverip { get; set; }
		[DataMember( Name = "Parm_key" )] public string gxTpr_Parm_key { get; set; } = "";
		[DataMember( Name = "Parm_oauthtoken" )] public string gxTpr_Parm_oauthtoken { get; set; } = "";
		[DataMember( Name = "Parm_oauthvalue" )] public string gxTpr_Parm_oauthvalue { get; set; } = "";
		[DataMember( Name = "Parm_oauthverifier" )] public string gxTpr_Parm_oauthverifier { get; set; } = "";
		[DataMember( Name = "Parm_redirecturi" )] public string gxTpr_Parm_redirecturi { get; set; } = "";
		[DataMember( Name = "Parm_repository" )] public string gxTpr_Parm_repository { get; set; } = "";
		[DataMember( Name = "Parm_repositoryssorest" )] public string gxTpr_Parm_repositoryssorest { get; set; } = "";
		[DataMember( Name = "Parm_scope" )] public string gxTpr_Parm_scope { get; set; } = "";
		/// <summary>
		/// Like every parameter here, the state is plain text, and nothing in this type checks or
		/// encodes it.
		/// </summary>
		[DataMember( Name = "Parm_state" )] public string gxTpr_Parm_state { get; set; } = "";
		[DataMember( Name = "Parm_token" )] public string gxTpr_Parm_token { get; set; } = "";
	}
}
