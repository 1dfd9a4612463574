/*
 * Loads a user by GUID and checks it against the flags of aP2 in a fixed order. The first failed
 * check gives the one error returned, and only a user who passes every check replaces aP3_User.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetuserdata : GXProcedure
	{
		public gamgetuserdata( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , string aP1_UserGUID , SdtGAMGetUserDataValid_SDT aP2_GAMGetUserDataValid_SDT , ref SdtUserSDT aP3_User , out GXBaseCollection<SdtErrorSDT> aP4_Errors )
		{
			// Isdeleted lets deleted users through, Isactive requires an active one, Isblocked lets
			// blocked ones through, Issamenamespace requires the repository's namespace.
			aP4_Errors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			SdtUserSDT AV8User = new SdtUserSDT( context);
			long AV9Code = 0;
			// A user that can't be loaded gives 16 before any flag is looked at.
			if ( ! new user_bc( context).Load( aP1_UserGUID, AV8User) )
			{
				AV9Code = 16;
			}
			else if ( AV8User.gxTpr_Isdeleted && ! aP2_GAMGetUserDataValid_SDT.gxTpr_Isdeleted )
			{
				// Order matters: a deleted and blocked user checked with Isdeleted false and
				// Isblocked false gets 20, never 18.
				AV9Code = 20;
			}
			else if ( aP2_GAMGetUserDataValid_SDT.gxTpr_Isactive && ! AV8User.gxTpr_Isactive )
			{
				AV9Code = 17;
			}
			else if ( AV8User.gxTpr_Isblocked && ! aP2_GAMGetUserDataValid_SDT.gxTpr_Isblocked )
			{
				AV9Code = 18;
			}
			else if ( aP2_GAMGetUserDataValid_SDT.gxTpr_Issamenamespace && ( StringUtil.StrCmp( StringUtil.Trim( AV8User.gxTpr_Namespace), StringUtil.Trim( aP0_CacheRepository.gxTpr_Namespace)) != 0 ) )
			{
				// Both namespaces are trimmed before comparing, so surrounding spaces don't make
				// them differ.
				AV9Code = 19;
			}
			if ( AV9Code == 0 )
			{
				aP3_User = AV8User;
			}
			else
			{
				SdtErrorSDT AV10Error = new SdtErrorSDT( context);
				AV10Error.gxTpr_Code = AV9Code;
				AV10Error.gxTpr_Message = GeneXus.Programs.genexussecuritycommon.gxdomaingamerrormessages.getDescription( context, AV9Code);
				aP4_Errors.Add( AV10Error, 0);
			}
		}

	}

}
