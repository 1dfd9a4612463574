using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamwebsessiongamremoteapi : GXProcedure
	{
		public gamwebsessiongamremoteapi( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_Mode , ref SdtLoginGAMRemoteSDT aP1_LoginGAMRemote )
		{
			throw new NotImplementedException( "gamwebsessiongamremoteapi" );
		}
	}
}
