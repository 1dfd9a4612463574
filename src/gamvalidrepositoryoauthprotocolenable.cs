/*
 * Checks that a protocol number is among the repository's enabled OAuth protocols. It returns no
 * errors on a match and error 13 otherwise.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamvalidrepositoryoauthprotocolenable : GXProcedure
	{
		public gamvalidrepositoryoauthprotocolenable( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository ,
		                     short aP1_Protocol ,
		                     out GXBaseCollection<SdtErrorSDT> aP2_Errors )
		{
			aP2_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			foreach ( string AV8Protocol in aP0_CacheRepository.gxTpr_Oauthprotocols )
			{
				// The number is formatted to width 4 and trimmed, so protocol 2 is compared as '2'
				// against each trimmed entry, and an entry '02' does not match.
				if ( StringUtil.StrCmp( StringUtil.Trim( AV8Protocol), StringUtil.Trim( StringUtil.Str( aP1_Protocol, 4, 0))) == 0 )
				{
					return;
				}
			}
			SdtErrorSDT AV9Error = new SdtErrorSDT( context);
			AV9Error.gxTpr_Code = 13;
			AV9Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, 13);
			aP2_Errors.Add( AV9Error, 0);
		}

	}

}
