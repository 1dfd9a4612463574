/*
 * Keeps a pending remote login in the web session as JSON, under a key built from its state. 'set'
 * stores the object, 'get' fills the passed object back from the stored JSON, and other modes do
 * nothing.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamwebsessiongamremoteapi : GXProcedure
	{
		public gamwebsessiongamremoteapi( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_Mode , ref SdtLoginGAMRemoteSDT aP1_LoginGAMRemote )
		{
			// One pending request a state, so that parallel logins of one browser do not mix.
			string AV8Key = "GAMRemote-" + StringUtil.Trim( aP1_LoginGAMRemote.gxTpr_State);
			if ( StringUtil.StrCmp( aP0_Mode, "set") == 0 )
			{
				context.GetSession( ).Set( AV8Key, aP1_LoginGAMRemote.ToJSonString( false));
			}
			else if ( StringUtil.StrCmp( aP0_Mode, "get") == 0 )
			{
				string AV9Json = context.GetSession( ).Get( AV8Key);
				// When nothing is stored under the key, 'get' leaves the object as passed.
				if ( ! String.IsNullOrEmpty( StringUtil.RTrim( AV9Json)) )
				{
					aP1_LoginGAMRemote.FromJSonString( AV9Json);
				}
			}
		}
	}
}
