/*
 * URL-decodes a value with WebUtility.UrlDecode ('+' to space, %XX to characters); a null input
 * yields an empty string, not null.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamurldecode : GXProcedure
	{
		public gamurldecode( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_Value ,
		                     out string aP1_Decoded )
		{
			aP1_Decoded = System.Net.WebUtility.UrlDecode( aP0_Value) ?? "";
		}

	}

}
