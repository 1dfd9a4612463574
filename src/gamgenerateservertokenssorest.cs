/*
 * Creates a random SSO REST token, stores the given SDT in gamdata under it, and returns the
 * token.
 */
using System;
using System.Security.Cryptography;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgenerateservertokenssorest : GXProcedure
	{
		public gamgenerateservertokenssorest( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtGAMGenerateSSORestToken_SDT aP1_GAMGenerateSSORestToken_SDT , out string aP2_TokenSSORest )
		{
			// 32 random bytes from the cryptographic generator become 64 uppercase hex characters.
			aP2_TokenSSORest = Convert.ToHexString( RandomNumberGenerator.GetBytes( 32));
			gamdata.Write( "SSORestToken", aP2_TokenSSORest, aP1_GAMGenerateSSORestToken_SDT);
		}
	}
}
