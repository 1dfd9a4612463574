/*
 * Checks a redirect URI against an application's callback URLs. It returns an empty error list on
 * the first match, or a single error 15 when none matches.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamvalidappclientcallbackurl : GXProcedure
	{
		public gamvalidappclientcallbackurl( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository ,
		                     SdtApplicationSDT aP1_Application ,
		                     string aP2_RedirectURI ,
		                     out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			// The redirect URI must be one of the application's callback URLs.
			aP3_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			foreach ( string AV8CallbackURL in aP1_Application.gxTpr_Clientcallbackurls )
			{
				// Both sides are trimmed but otherwise compared whole, so a trailing slash or an
				// extra query string does not match. An application with no callback URLs rejects
				// every URI.
				if ( StringUtil.StrCmp( StringUtil.Trim( AV8CallbackURL), StringUtil.Trim( aP2_RedirectURI)) == 0 )
				{
					return;
				}
			}
			SdtErrorSDT AV9Error = new SdtErrorSDT( context);
			AV9Error.gxTpr_Code = 15;
			AV9Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, 15);
			aP3_Errors.Add( AV9Error, 0);
		}

	}

}
