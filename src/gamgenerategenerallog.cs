/*
 * Appends to General.log, through gamdata.Log, one entry made of the program name, a space and the
 * text.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgenerategenerallog : GXProcedure
	{
		public gamgenerategenerallog( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_Pgmname ,
		                     string aP1_Text )
		{
			gamdata.Log( "General.log", aP0_Pgmname + " " + aP1_Text);
		}

	}

}
