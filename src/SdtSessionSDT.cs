/*
 * Describes one session as a DataContract GxUserType, which gamdata stores as a JSON file under
 * its Session folder. gamendsessionsbytoken finds sessions by Token or Externaltoken, by
 * Repositoryid and by User.gxTpr_Guid, then writes back a new Status and Enddate.
 * gamdetectlogindeviceandautoregister reads the Token and the user GUID. Dates start at
 * DateTime.MinValue and strings start empty.
 */
using System;
using System.Runtime.Serialization;
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	[DataContract]
	public class SdtSessionSDT : GxUserType
	{
		public SdtSessionSDT( ) { }
		public SdtSessionSDT( IGxContext context ) { }
		[DataMember( Name = "Applicationid" )] public long gxTpr_Applicationid { get; set; }
		[DataMember( Name = "Authenticationtype" )] public string gxTpr_Authenticationtype { get; set; } = "";
		[DataMember( Name = "Authenticationtypename" )] public string gxTpr_Authenticationtypename { get; set; } = "";
		[DataMember( Name = "Deviceid" )] public string gxTpr_Deviceid { get; set; } = "";
		/// <summary>
		/// Stays DateTime.MinValue until gamendsessionsbytoken stores the end date it is given.
		/// </summary>
		[DataMember( Name = "Enddate" )] public DateTime gxTpr_Enddate { get; set; } = DateTime.MinValue;
		[DataMember( Name = "Expires" )] public DateTime gxTpr_Expires { get; set; } = DateTime.MinValue;
		[DataMember( Name = "Externalexpires" )] public long gxTpr_Externalexpires { get; set; }
		[DataMember( Name = "Externalrefreshtoken" )] public string gxTpr_Externalrefreshtoken { get; set; } = "";
		[DataMember( Name = "Externaltoken" )] public string gxTpr_Externaltoken { get; set; } = "";
		[DataMember( Name = "Idtoken" )] public string gxTpr_Idtoken { get; set; } = "";
		[DataMember( Name = "Refreshtoken" )] public string gxTpr_Refreshtoken { get; set; } = "";
		[DataMember( Name = "Repositoryid" )] public long gxTpr_Repositoryid { get; set; }
		[DataMember( Name = "Scope" )] public string gxTpr_Scope { get; set; } = "";
		[DataMember( Name = "Sessionjson" )] public SdtGAMSessionJSON_SDT gxTpr_Sessionjson { get; set; } = new SdtGAMSessionJSON_SDT( );
		[DataMember( Name = "Shareddata" )] public string gxTpr_Shareddata { get; set; } = "";
		[DataMember( Name = "Startdate" )] public DateTime gxTpr_Startdate { get; set; } = DateTime.MinValue;
		/// <summary>
		/// Free text here; gamendsessionsbytoken writes whatever status string its caller passes.
		/// </summary>
		[DataMember( Name = "Status" )] public string gxTpr_Status { get; set; } = "";
		/// <summary>
		/// When blank, gamdetectlogindeviceandautoregister skips its user lookup.
		/// gamendsessionsbytoken compares this field exactly when the token is not external.
		/// </summary>
		[DataMember( Name = "Token" )] public string gxTpr_Token { get; set; } = "";
		[DataMember( Name = "Type" )] public short gxTpr_Type { get; set; }
		[DataMember( Name = "User" )] public SdtUserSDT gxTpr_User { get; set; } = new SdtUserSDT( );
	}
}
