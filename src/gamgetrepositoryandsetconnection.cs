/*
 * Loads the cached repository named by a GUID, or the only stored one, then sets the database
 * connection it names, returning errors from either step.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetrepositoryandsetconnection : GXProcedure
	{
		public gamgetrepositoryandsetconnection( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( bool aP0_isMaster ,
		                     ref string aP1_RepositoryGUID ,
		                     out SdtCacheRepository aP2_CacheRepository ,
		                     out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			aP2_CacheRepository = new SdtCacheRepository( context);
			aP3_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			// Without a GUID the data's only repository is meant.
			GxSimpleCollection<string> AV8Keys = gamdata.Keys( "Repository");
			// With two or more stored repositories and no GUID, nothing is picked and error 10
			// follows; the chosen GUID goes back through the ref parameter.
			if ( String.IsNullOrEmpty( StringUtil.RTrim( aP1_RepositoryGUID)) && ( AV8Keys.Count == 1 ) )
			{
				aP1_RepositoryGUID = AV8Keys.GetString( 1);
			}
			// The GUID is trimmed for the read, and a failed read also gives error 10.
			if ( String.IsNullOrEmpty( StringUtil.RTrim( aP1_RepositoryGUID)) || ! gamdata.Read( "Repository", StringUtil.Trim( aP1_RepositoryGUID), aP2_CacheRepository) )
			{
				SdtErrorSDT AV9Error = new SdtErrorSDT( context);
				AV9Error.gxTpr_Code = 10;
				AV9Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, 10);
				aP3_Errors.Add( AV9Error, 0);
				return;
			}
			bool AV10isOK;
			// From here on the errors are only those setconnectioninternal reports, since it
			// replaces aP3_Errors.
			new setconnectioninternal( context).execute( aP0_isMaster, aP2_CacheRepository.gxTpr_Connectionname, out AV10isOK, out aP3_Errors);
		}

	}

}
