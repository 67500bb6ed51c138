/*
 * Builds a ParameterSetConverter that maps three settings between a HshowModule or Const.D key and
 * a Language.TransBraille key: view point, convert type and braille code.
 */
using Talretec.Office.Dlg;
using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
	class ConvertBrailleSettingDlgActor : HslDlgActor
	{
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			// Dialog set id is 0 and engine set id is SetId; each Add passes both keys with their
			// own GetDataFormat result and false as the last argument.
			ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
			converter.Add(TalretecParameterSetModule.Const.D.ViewPoint, TalretecParameterSetModule.Const.D.ViewPoint.GetDataFormat(), TalretecParameterSetModule.Const.Language.TransBraille.ViewPoint, TalretecParameterSetModule.Const.Language.TransBraille.ViewPoint.GetDataFormat(), false);
			converter.Add(HshowModule.Const.Brailletranslation.Convert, HshowModule.Const.Brailletranslation.Convert.GetDataFormat(), TalretecParameterSetModule.Const.Language.TransBraille.ConvertTypeCode, TalretecParameterSetModule.Const.Language.TransBraille.ConvertTypeCode.GetDataFormat(), false);
			converter.Add(HshowModule.Const.Brailletranslation.BrailleCode, HshowModule.Const.Brailletranslation.BrailleCode.GetDataFormat(), TalretecParameterSetModule.Const.Language.TransBraille.BraileCode, TalretecParameterSetModule.Const.Language.TransBraille.BraileCode.GetDataFormat(), false);
			return converter;
		}
	}
}
