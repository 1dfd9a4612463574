/*
 * Appends each error of the second list to the first, in order; an empty second list leaves the
 * first unchanged.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamconcaterrors : GXProcedure
	{
		public gamconcaterrors( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( ref GXBaseCollection<SdtErrorSDT> aP0_Errors ,
		                     GXBaseCollection<SdtErrorSDT> aP1_MoreErrors )
		{
			foreach ( SdtErrorSDT AV8Error in aP1_MoreErrors )
			{
				aP0_Errors.Add( AV8Error, 0);
			}
		}

	}

}
