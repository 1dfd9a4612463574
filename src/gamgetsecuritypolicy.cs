/*
 * Returns the security policy held in the cached repository itself, together with an empty error
 * list, so it never reports an error.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetsecuritypolicy : GXProcedure
	{
		public gamgetsecuritypolicy( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , string aP1_UserGUID , out SdtSecurityPolicySDT aP2_SecurityPolicy , out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			aP2_SecurityPolicy = aP0_CacheRepository.gxTpr_Securitypolicy;
			aP3_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
		}
	}
}
