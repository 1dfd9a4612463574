/*
 * In mode 'rem' it removes the errors stored under GAMErrors from the web session and empties the
 * passed list. Any other mode changes nothing.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamwebsessionerrorapi : GXProcedure
	{
		public gamwebsessionerrorapi( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_Mode ,
		                     ref GXBaseCollection<SdtErrorSDT> aP1_Errors )
		{
			if ( StringUtil.StrCmp( aP0_Mode, "rem") == 0 )
			{
				context.GetSession( ).Remove( "GAMErrors");
				aP1_Errors.Clear( );
			}
		}

	}

}
