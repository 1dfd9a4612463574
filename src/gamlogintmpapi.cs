/*
 * For mode gem, finds the pending login stored under the token state and loads its repository,
 * which also sets the connection. Any other mode returns an empty error list and leaves both ref
 * parameters as they came.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamlogintmpapi : GXProcedure
	{
		public gamlogintmpapi( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_Mode ,
		                     ref SdtCacheRepository aP1_CacheRepository ,
		                     ref SdtLoginTmpParSDT aP2_LoginTmpPar ,
		                     out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			aP3_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			if ( StringUtil.StrCmp( aP0_Mode, "gem") == 0 )
			{
				// Gets the login in progress of the given token state, and its repository.
				SdtLoginTmpParSDT AV8LoginTmpPar = new SdtLoginTmpParSDT( context);
				// A blank state, or one with nothing stored under it, gives error 12 and leaves
				// the ref parameters unchanged.
				if ( String.IsNullOrEmpty( StringUtil.RTrim( aP2_LoginTmpPar.gxTpr_Gamtokenstate)) || ! gamdata.Read( "LoginTmp", StringUtil.Trim( aP2_LoginTmpPar.gxTpr_Gamtokenstate), AV8LoginTmpPar) )
				{
					SdtErrorSDT AV9Error = new SdtErrorSDT( context);
					AV9Error.gxTpr_Code = 12;
					AV9Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, 12);
					aP3_Errors.Add( AV9Error, 0);
					return;
				}
				aP2_LoginTmpPar = AV8LoginTmpPar;
				string AV10RepositoryGUID = AV8LoginTmpPar.gxTpr_Repositoryguid;
				// Connects as non-master; this call's errors replace aP3_Errors, and
				// aP1_CacheRepository is replaced even when the call fails.
				new gamgetrepositoryandsetconnection( context).execute( false, ref AV10RepositoryGUID, out aP1_CacheRepository, out aP3_Errors);
			}
		}

	}

}
