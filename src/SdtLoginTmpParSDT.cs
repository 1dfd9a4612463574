/*
 * Keeps the temporary parameters of a login in progress as one DataContract GxUserType. These
 * cover application and repository, client and token state, device, return and redirect URLs,
 * session token and type, and the remember-user flag. Every string starts empty and the numbers
 * and flag start at zero and false, so a fresh instance holds no login data.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtLoginTmpParSDT : GxUserType
	{
		public SdtLoginTmpParSDT( ) { }
		public SdtLoginTmpParSDT( IGxContext context ) { }
		[DataMember( Name = "Applicationid" )] public long gxTpr_Applicationid { get; set; }
		[DataMember( Name = "Authenticationtypename" )] public string gxTpr_Authenticationtypename { get; set; } = "";
		[DataMember( Name = "Clientstate" )] public string gxTpr_Clientstate { get; set; } = "";
		[DataMember( Name = "Connectionname" )] public string gxTpr_Connectionname { get; set; } = "";
		[DataMember( Name = "Deviceid" )] public string gxTpr_Deviceid { get; set; } = "";
		[DataMember( Name = "Fromurl" )] public string gxTpr_Fromurl { get; set; } = "";
		[DataMember( Name = "Gamtokenstate" )] public string gxTpr_Gamtokenstate { get; set; } = "";
		[DataMember( Name = "Redirect_clientloginurl" )] public string gxTpr_Redirect_clientloginurl { get; set; } = "";
		[DataMember( Name = "Redirect_urlscheme" )] public string gxTpr_Redirect_urlscheme { get; set; } = "";
		[DataMember( Name = "Rememberuser" )] public bool gxTpr_Rememberuser { get; set; }
		[DataMember( Name = "Repositoryguid" )] public string gxTpr_Repositoryguid { get; set; } = "";
		[DataMember( Name = "Sessiontoken" )] public string gxTpr_Sessiontoken { get; set; } = "";
		/// <summary>
		/// A short, not an enum; SdtValidCreateGrantAccessParSDT and SdtSessionSDT carry similar
		/// short session type fields.
		/// </summary>
		[DataMember( Name = "Sessiontype" )] public short gxTpr_Sessiontype { get; set; }
	}
}
