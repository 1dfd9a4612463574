/*
 * Describes one user as a DataContract GxUserType, nested in the session, API session and
 * grant-access parameter types. gamauthenticationuserexecuteevents serializes a whole instance to
 * JSON as an event handler's input. gamdetectlogindeviceandautoregister fills one through user_bc
 * and reads its Guid and Isautoregistereduser. Flags start false, strings empty, and the password
 * date at DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtUserSDT : GxUserType
	{
		public SdtUserSDT( ) { }
		public SdtUserSDT( IGxContext context ) { }
		[DataMember( Name = "Authenticationtypename" )] public string gxTpr_Authenticationtypename { get; set; } = "";
		[DataMember( Name = "Cannotchangepassword" )] public bool gxTpr_Cannotchangepassword { get; set; }
		[DataMember( Name = "Datelastchangepassword" )] public DateTime gxTpr_Datelastchangepassword { get; set; } = DateTime.MinValue;
		[DataMember( Name = "Dontreceiveinformation" )] public bool gxTpr_Dontreceiveinformation { get; set; }
		[DataMember( Name = "Email" )] public string gxTpr_Email { get; set; } = "";
		[DataMember( Name = "Externalid" )] public string gxTpr_Externalid { get; set; } = "";
		[DataMember( Name = "Firstname" )] public string gxTpr_Firstname { get; set; } = "";
		/// <summary>
		/// Sessions name their user by this value, and gamdetectlogindeviceandautoregister copies a
		/// found one into the caller's user.
		/// </summary>
		[DataMember( Name = "Guid" )] public string gxTpr_Guid { get; set; } = "";
		[DataMember( Name = "Isactive" )] public bool gxTpr_Isactive { get; set; }
		[DataMember( Name = "Isautoregistereduser" )] public bool gxTpr_Isautoregistereduser { get; set; }
		[DataMember( Name = "Isblocked" )] public bool gxTpr_Isblocked { get; set; }
		[DataMember( Name = "Isdeleted" )] public bool gxTpr_Isdeleted { get; set; }
		[DataMember( Name = "Lastname" )] public string gxTpr_Lastname { get; set; } = "";
		[DataMember( Name = "Mustchangepassword" )] public bool gxTpr_Mustchangepassword { get; set; }
		[DataMember( Name = "Name" )] public string gxTpr_Name { get; set; } = "";
		[DataMember( Name = "Namespace" )] public string gxTpr_Namespace { get; set; } = "";
		[DataMember( Name = "Passwordneverexpires" )] public bool gxTpr_Passwordneverexpires { get; set; }
	}
}
