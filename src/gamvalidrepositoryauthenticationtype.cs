/*
 * Finds a repository authentication type by name. It compares the trimmed given name with each
 * configured type name and returns the first match with isValid true, or an empty authentication
 * type and false. The master repository GUID output is always the repository's own GUID.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamvalidrepositoryauthenticationtype : GXProcedure
	{
		public gamvalidrepositoryauthenticationtype( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository ,
		                     bool aP1_isMaster ,
		                     out string aP2_MasterAuthRepositoryGUID ,
		                     ref string aP3_AuthenticationTypeName ,
		                     out SdtCacheRepository_Authentication aP4_AuthenticationType ,
		                     out bool aP5_isValid )
		{
			aP2_MasterAuthRepositoryGUID = aP0_CacheRepository.gxTpr_Guid;
			aP4_AuthenticationType = new SdtCacheRepository_Authentication( context);
			aP5_isValid = false;
			foreach ( SdtCacheRepository_Authentication AV8AuthenticationType in aP0_CacheRepository.gxTpr_Authentications )
			{
				// Only the requested name is trimmed; stored names are compared as they are.
				if ( StringUtil.StrCmp( AV8AuthenticationType.gxTpr_Name, StringUtil.Trim( aP3_AuthenticationTypeName)) == 0 )
				{
					aP4_AuthenticationType = AV8AuthenticationType;
					aP5_isValid = true;
					break;
				}
			}
		}

	}

}
