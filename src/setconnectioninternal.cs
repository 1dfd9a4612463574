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

		public void execute( bool aP0_isMaster , string aP1_ConnectionName , out bool aP2_isOK , out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			throw new NotImplementedException( "setconnectioninternal" );
		}
	}
}
