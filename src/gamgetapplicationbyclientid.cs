/*
 * Finds the cached application with a given client id and returns it, or returns an empty
 * application and one error with code 39.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetapplicationbyclientid : GXProcedure
	{
		public gamgetapplicationbyclientid( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository ,
		                     string aP1_ClientId ,
		                     out SdtApplicationSDT aP2_Application ,
		                     out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			aP2_Application = new SdtApplicationSDT( context);
			aP3_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			// Id 0 and a blank GUID switch those keys off, so only the trimmed client id is
			// matched.
			new gamgetcacheapplicationdata( context).execute( aP0_CacheRepository, 0, "", StringUtil.Trim( aP1_ClientId), ref aP2_Application);
			// gamgetcacheapplicationdata marks a miss by a blank GUID; a blank client id also ends
			// up here, since no key is then set.
			if ( String.IsNullOrEmpty( StringUtil.RTrim( aP2_Application.gxTpr_Guid)) )
			{
				SdtErrorSDT AV9Error = new SdtErrorSDT( context);
				AV9Error.gxTpr_Code = 39;
				AV9Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, 39);
				aP3_Errors.Add( AV9Error, 0);
			}
		}

	}

}
