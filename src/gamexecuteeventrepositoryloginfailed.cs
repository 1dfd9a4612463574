/*
 * Reports a failed login to the repository's event subscriptions: the incoming errors go out as
 * JSON under the event name user-loginfailed, and any non-blank text the subscribers send back is
 * parsed as the returned error list.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamexecuteeventrepositoryloginfailed : GXProcedure
	{
		public gamexecuteeventrepositoryloginfailed( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , string aP1_UserName , SdtLoginTmpParSDT aP2_LoginTmpPar , SdtSessionSDT aP3_Session , GXBaseCollection<SdtErrorSDT> aP4_Errors , out GXBaseCollection<SdtErrorSDT> aP5_LoginFailedErrors )
		{
			// Starts empty, so when the subscribers give a blank answer the caller gets no errors
			// back, not aP4_Errors.
			aP5_LoginFailedErrors = new GXBaseCollection<SdtErrorSDT>( context, "ErrorSDT", "genexus.security");
			SdtExecuteEventSubscriptions_IN AV8In = new SdtExecuteEventSubscriptions_IN( context);
			AV8In.gxTpr_Event = "user-loginfailed";
			AV8In.gxTpr_Input_json = aP4_Errors.ToJSonString( false);
			new executeeventsubscriptions( context ).execute( aP0_CacheRepository, AV8In, out string AV9Output, out bool AV10isOK);
			// A subscriber's output is the list of errors to report instead.
			if ( ! String.IsNullOrEmpty( StringUtil.RTrim( AV9Output)) )
			{
				aP5_LoginFailedErrors.FromJSonString( AV9Output);
			}
		}
	}
}
