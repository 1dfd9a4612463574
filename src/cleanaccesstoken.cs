/*
 * Strips a Bearer or OAuth scheme word from the token in place, and reports any other scheme as an
 * error in a freshly created list.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class cleanaccesstoken : GXProcedure
	{
		public cleanaccesstoken( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( ref string aP0_Token ,
		                     out GXBaseCollection<SdtErrorSDT> aP1_Errors )
		{
			// The value of an Authorization header without its scheme.
			aP1_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			aP0_Token = StringUtil.Trim( aP0_Token);
			// The one-based position of the first space, or zero when there is none. A token
			// without a space is kept trimmed, with no error.
			int AV8Pos = StringUtil.StringSearch( aP0_Token, " ", 1);
			if ( AV8Pos > 0 )
			{
				string AV9Scheme = StringUtil.Lower( StringUtil.Substring( aP0_Token, 1, AV8Pos-1));
				// The comparison ignores case because of Lower. For "Bearer abc", Pos is 7, the
				// scheme is "bearer", and the text from position 8, trimmed, gives "abc".
				if ( ( StringUtil.StrCmp( AV9Scheme, "bearer") == 0 ) || ( StringUtil.StrCmp( AV9Scheme, "oauth") == 0 ) )
				{
					aP0_Token = StringUtil.Trim( StringUtil.Substring( aP0_Token, AV8Pos+1, aP0_Token.Length));
				}
				else
				{
					// Any other scheme, such as Basic, leaves the token trimmed but whole and adds
					// error code 22 with its looked-up message.
					SdtErrorSDT AV10Error = new SdtErrorSDT( context);
					AV10Error.gxTpr_Code = 22;
					AV10Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, 22);
					aP1_Errors.Add( AV10Error, 0);
				}
			}
		}

	}

}
