/*
 * Scans the stored repositories and compares each one's connection name with the given one,
 * reporting the outcome as isOK and, on failure, error 11. It only validates, and no connection
 * state is changed here.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class setconnectioninternal : GXProcedure
	{
		public setconnectioninternal( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( bool aP0_isMaster ,
		                     string aP1_ConnectionName ,
		                     out bool aP2_isOK ,
		                     out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			// An empty name keeps the current connection; another must be one that a repository gives.
			aP3_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			aP2_isOK = String.IsNullOrEmpty( StringUtil.RTrim( aP1_ConnectionName));
			SdtCacheRepository AV8Repository = new SdtCacheRepository( context);
			foreach ( string AV9Key in gamdata.Keys( "Repository") )
			{
				// The given name is compared untrimmed. The scan goes on after a match, and a
				// match anywhere is enough, because isOK is never set back to false.
				if ( gamdata.Read( "Repository", AV9Key, AV8Repository) && ( StringUtil.StrCmp( AV8Repository.gxTpr_Connectionname, aP1_ConnectionName) == 0 ) )
				{
					aP2_isOK = true;
				}
			}
			if ( ! aP2_isOK )
			{
				SdtErrorSDT AV10Error = new SdtErrorSDT( context);
				AV10Error.gxTpr_Code = 11;
				AV10Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, 11);
				aP3_Errors.Add( AV10Error, 0);
			}
		}

	}

}
