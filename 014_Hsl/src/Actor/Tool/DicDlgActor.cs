/*
 * Lets the dictionary dialog action run only when a dictionary exists or the LightSize option is
 * set.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hsl.Define;
using TalretecOfficeModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 사전 대화 상자(Hsl.Define.HslActionType.ACTION_SHOW_DIC_DLG)에 대한 Actor
    /// </summary>
	internal class DicDlgActor : HslActor
	{
		protected override bool OnExecute(TalretecParameterSet set)
		{
			// Both checks must fail to block the action, and then false is returned without
			// calling the base execution.
			if (HslAppModule.HslActionUtil.IsExistTalretecDic() == false && HslApp.Framework.IsOption("LightSize") == false)
				return false;

			return base.OnExecute(set);
		}
	}
}
