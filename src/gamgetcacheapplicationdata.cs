/*
 * Scans the repository's cached applications in their stored order and returns the first one that
 * matches any key the caller set.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetcacheapplicationdata : GXProcedure
	{
		public gamgetcacheapplicationdata( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository ,
		                     long aP1_ApplicationId ,
		                     string aP2_ApplicationGUID ,
		                     string aP3_ClientId ,
		                     ref SdtApplicationSDT aP4_Application )
		{
			// The application of that id, GUID or client id; one not found has no GUID.
			aP4_Application = new SdtApplicationSDT( context);
			foreach ( SdtApplicationSDT AV8Application in aP0_CacheRepository.gxTpr_Applications )
			{
				// Each key counts only when it is set: the id when nonzero, the GUID or client id
				// when non-blank. With none set, nothing matches; with several set, the first
				// application matching any of them is returned, even if it disagrees with another
				// key.
				if ( ( ( aP1_ApplicationId != 0 ) && ( AV8Application.gxTpr_Id == aP1_ApplicationId ) ) || ( ! String.IsNullOrEmpty( StringUtil.RTrim( aP2_ApplicationGUID)) && ( StringUtil.StrCmp( AV8Application.gxTpr_Guid, aP2_ApplicationGUID) == 0 ) ) || ( ! String.IsNullOrEmpty( StringUtil.RTrim( aP3_ClientId)) && ( StringUtil.StrCmp( AV8Application.gxTpr_Clientid, aP3_ClientId) == 0 ) ) )
				{
					aP4_Application = AV8Application;
					return;
				}
			}
		}

	}

}
