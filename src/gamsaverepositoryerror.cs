/*
 * Appends the given errors, serialised as one JSON string, to RepositoryError.log through
 * gamdata.Log.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamsaverepositoryerror : GXProcedure
	{
		public gamsaverepositoryerror( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( GXBaseCollection<SdtErrorSDT> aP0_Errors )
		{
			gamdata.Log( "RepositoryError.log", aP0_Errors.ToJSonString( false));
		}

	}

}
