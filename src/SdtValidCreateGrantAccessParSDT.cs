/*
 * Groups application, authentication, device, external token, scope, session type and user fields
 * as one parameter object. Its fields overlap those of SdtSessionSDT, and the nested user starts
 * as a new SdtUserSDT rather than null.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtValidCreateGrantAccessParSDT : GxUserType
	{
		public SdtValidCreateGrantAccessParSDT( ) { }
		public SdtValidCreateGrantAccessParSDT( IGxContext context ) { }
		/// <summary>
		/// False until set, like the Clientaccessuniquebyuser flag of SdtApplicationSDT.
		/// </summary>
		[DataMember( Name = "Appcliaccessuniquebyuser" )] public bool gxTpr_Appcliaccessuniquebyuser { get; set; }
		[DataMember( Name = "Applicationid" )] public long gxTpr_Applicationid { get; set; }
		[DataMember( Name = "Authenticationtype" )] public string gxTpr_Authenticationtype { get; set; } = "";
		[DataMember( Name = "Authenticationtypename" )] public string gxTpr_Authenticationtypename { get; set; } = "";
		[DataMember( Name = "Deviceid" )] public string gxTpr_Deviceid { get; set; } = "";
		/// <summary>
		/// A long starting at zero, as in SdtSessionSDT; this type fixes no unit for it.
		/// </summary>
		[DataMember( Name = "Externalexpires" )] public long gxTpr_Externalexpires { get; set; }
		[DataMember( Name = "Externalrefreshtoken" )] public string gxTpr_Externalrefreshtoken { get; set; } = "";
		[DataMember( Name = "Externaltoken" )] public string gxTpr_Externaltoken { get; set; } = "";
		[DataMember( Name = "Scope" )] public string gxTpr_Scope { get; set; } = "";
		[DataMember( Name = "Sessiontype" )] public short gxTpr_Sessiontype { get; set; }
		[DataMember( Name = "User" )] public SdtUserSDT gxTpr_User { get; set; } = new SdtUserSDT( );
	}
}
