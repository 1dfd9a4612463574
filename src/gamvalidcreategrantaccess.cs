using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamvalidcreategrantaccess : GXProcedure
	{
		public gamvalidcreategrantaccess( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtSecurityPolicySDT aP1_SecurityPolicy , ref SdtValidCreateGrantAccessParSDT aP2_ValidCreateGrantAccessParSDT , ref SdtSessionSDT aP3_Session , out bool aP4_isOK , out GXBaseCollection<SdtErrorSDT> aP5_Errors )
		{
			throw new NotImplementedException( "gamvalidcreategrantaccess" );
		}
	}
}
