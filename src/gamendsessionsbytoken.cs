/*
 * Ends matching sessions by setting their status and end date and saving them back through
 * gamdata.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamendsessionsbytoken : GXProcedure
	{
		public gamendsessionsbytoken( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , long aP1_RepositoryId , string aP2_Token , string aP3_ParentToken , string aP4_UserGUID , string aP5_Status , DateTime aP6_EndDate , bool aP7_isExternalToken )
		{
			// Sessions keep no parent token; the caller's "*" stands for any parent.
			if ( String.IsNullOrEmpty( StringUtil.RTrim( aP2_Token)) )
			{
				return;
			}
			// A session's record is named by its token; an external token needs a search.
			GxSimpleCollection<string> AV8Keys = new GxSimpleCollection<string>( );
			// For an external token, every session file is scanned. Otherwise the record is read
			// directly, so token "T1" reads Session/T1.json.
			if ( aP7_isExternalToken )
			{
				AV8Keys = gamdata.Keys( "Session");
			}
			else
			{
				AV8Keys.Add( aP2_Token, 0);
			}
			foreach ( string AV9Key in AV8Keys )
			{
				SdtSessionSDT AV10Session = new SdtSessionSDT( context);
				// A record matches when it reads, belongs to the repository, has a Token or
				// Externaltoken equal to the given token, and has the given user GUID or none was
				// given.
				if ( gamdata.Read( "Session", AV9Key, AV10Session) && ( AV10Session.gxTpr_Repositoryid == aP1_RepositoryId ) && ( StringUtil.StrCmp( ( aP7_isExternalToken ? AV10Session.gxTpr_Externaltoken : AV10Session.gxTpr_Token ), aP2_Token) == 0 ) && ( String.IsNullOrEmpty( StringUtil.RTrim( aP4_UserGUID)) || ( StringUtil.StrCmp( AV10Session.gxTpr_User.gxTpr_Guid, aP4_UserGUID) == 0 ) ) )
				{
					AV10Session.gxTpr_Status = aP5_Status;
					AV10Session.gxTpr_Enddate = aP6_EndDate;
					// Saved under the key it was read from, so the record's file name never
					// changes.
					gamdata.Write( "Session", AV9Key, AV10Session);
				}
			}
		}
	}
}
