/*
 * Splits a name=value text into a list: the whole text as one item when it has no '=', otherwise
 * the part before the first '=' and the part after it.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamsplitparm : GXProcedure
	{
		public gamsplitparm( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_Text ,
		                     out GxSimpleCollection<string> aP1_VarReg )
		{
			// Split at the first '=' only, so a value may hold '='.
			aP1_VarReg = new GxSimpleCollection<string>( );
			int AV8Pos = StringUtil.StringSearch( aP0_Text, "=", 1);
			if ( AV8Pos == 0 )
			{
				aP1_VarReg.Add( aP0_Text, 0);
			}
			else
			{
				aP1_VarReg.Add( StringUtil.Substring( aP0_Text, 1, AV8Pos-1), 0);
				// For 'a=b=c' the search gives position 2, so the items are 'a' and 'b=c'.
				aP1_VarReg.Add( StringUtil.Substring( aP0_Text, AV8Pos+1, aP0_Text.Length), 0);
			}
		}

	}

}
