/*
 * Raises a named event for a user by serializing the user to JSON and passing it, with the event
 * name, to executeeventsubscriptions.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamauthenticationuserexecuteevents : GXProcedure
	{
		public gamauthenticationuserexecuteevents( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtUserSDT aP1_User , SdtGAMAuthenticationUserExecuteEventsSDT aP2_GAMAuthenticationUserExecuteEventsSDT )
		{
			// Because of RTrim, an all-blank event name counts as empty, and then no subscription
			// runs.
			if ( ! String.IsNullOrEmpty( StringUtil.RTrim( aP2_GAMAuthenticationUserExecuteEventsSDT.gxTpr_Event)) )
			{
				SdtExecuteEventSubscriptions_IN AV8In = new SdtExecuteEventSubscriptions_IN( context);
				AV8In.gxTpr_Event = aP2_GAMAuthenticationUserExecuteEventsSDT.gxTpr_Event;
				// The user's whole JSON text is the handlers' only input.
				AV8In.gxTpr_Input_json = aP1_User.ToJSonString( false, true);
				new executeeventsubscriptions( context ).execute( aP0_CacheRepository, AV8In, out string AV9Output, out bool AV10isOK);
			}
		}
	}
}
