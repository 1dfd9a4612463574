/*
 * Reads the general settings through gamdata.Read into a fresh SDT, under an empty section name
 * and the key GeneralSetting, so the caller always gets an object.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Security.API
{
	public class gamgetgamgeneralsetting : GXProcedure
	{
		public gamgetgamgeneralsetting( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void execute( out SdtGAMGeneralSettingSDT aP0_GAMGeneralSettingSDT )
		{
			// Without a settings file the defaults stand.
			aP0_GAMGeneralSettingSDT = new SdtGAMGeneralSettingSDT( context);
			gamdata.Read( "", "GeneralSetting", aP0_GAMGeneralSettingSDT);
		}

	}

}
