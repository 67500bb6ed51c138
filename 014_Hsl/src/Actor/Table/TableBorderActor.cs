/*
 * Fills a default set with the stored table border style under item 16384. It returns false when
 * the set, the current frame or that frame's UI helper is missing.
 */
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Actor.Table
{
	class TableBorderActor : Hsl.Actor.HslActor
	{

		protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			if (set == null)
			{
				return false;
			}

			var Hf = HslApp.Instance.Current;
			if (Hf == null)
			{
				return false;
			}
			if (Hf.GetUIHelper() == null)
			{
				return false;
			}

			// The value is the app property that TableBorderListActor writes after a successful
			// run.
			set.SetUInt(16384, 8, (int)HslApp.Instance.AppProperty.GetProperty(Hsl.Define.HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_BORDER_STYLE));

			return true;
		}
	}
}
