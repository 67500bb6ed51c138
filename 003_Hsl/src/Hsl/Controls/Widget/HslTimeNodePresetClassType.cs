/*
 * Numbers six time-node preset classes in order, from 0 for Entr to 5 for Mediacall.
 */
namespace Hsl.Controls.Widget
{
	/// <summary> Time node preset class </summary>
	public enum HslTimeNodePresetClassType
	{
		eTimeNodePresetClassType_Entr = 0,

		eTimeNodePresetClassType_Exit,

		eTimeNodePresetClassType_Emph,

		eTimeNodePresetClassType_Path,

		eTimeNodePresetClassType_Verb,

		eTimeNodePresetClassType_Mediacall,
	}

}
