/*
 * Runs every repository subscription whose event name equals the input's, creating its class by
 * reflection and calling execute with the input JSON. Handlers run in list order, and each one's
 * output replaces the previous one. A failure sets isOK to false without stopping the rest. With
 * no match, the output stays empty and isOK stays true.
 */
using System;
using System.Reflection;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class executeeventsubscriptions : GXProcedure
	{
		public executeeventsubscriptions( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( SdtCacheRepository aP0_CacheRepository , SdtExecuteEventSubscriptions_IN aP1_ExecuteEventSubscriptions_IN , out string aP2_EventOutput , out bool aP3_isOK )
		{
			aP2_EventOutput = "";
			aP3_isOK = true;
			foreach ( SdtCacheRepository_Eventsubscription AV8Subscription in aP0_CacheRepository.gxTpr_Eventsubscriptions )
			{
				if ( StringUtil.StrCmp( AV8Subscription.gxTpr_Event, aP1_ExecuteEventSubscriptions_IN.gxTpr_Event) != 0 )
				{
					continue;
				}
				// The subscriber: a class of a loaded assembly, ctor( IGxContext ), execute( string input_json , out string output_json ).
				Type AV9Type = null;
				// Every loaded assembly is tried, but ?? keeps the first match; a class name that
				// is not found leaves the type null.
				foreach ( Assembly AV10Assembly in AppDomain.CurrentDomain.GetAssemblies( ) )
				{
					AV9Type = AV9Type ?? AV10Assembly.GetType( StringUtil.Trim( AV8Subscription.gxTpr_Classname));
				}
				try
				{
					object[] AV11Args = new object[] { aP1_ExecuteEventSubscriptions_IN.gxTpr_Input_json, null };
					// A missing type or method, or an exception thrown by the handler, lands in
					// the catch below.
					AV9Type.GetMethod( "execute", new Type[] { typeof( string ), typeof( string ).MakeByRefType( ) }).Invoke( Activator.CreateInstance( AV9Type, context), AV11Args);
					// Reflection writes the out value back into slot 1 of the argument array; a
					// null result becomes an empty string.
					aP2_EventOutput = ( string )AV11Args[1] ?? "";
				}
				catch ( Exception )
				{
					aP3_isOK = false;
				}
			}
		}
	}
}
