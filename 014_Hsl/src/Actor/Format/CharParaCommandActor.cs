/*
 * Declares empty actors for the spacing and case commands, which take all their behaviour from
 * HslActor. It also declares a case-conversion dialog actor whose only addition is a converter
 * between the dialog set and the engine set.
 */
using System.Windows;

using Talretec.Controls;
using TalretecParameterSetModule;
using Talretec.Office.Dlg;

using Hsl.Define;
using Hsl.Dlg;

/////////////////////////////////////////////////////////////////////////////

namespace Hsl.Actor.Format
{
    class DecreaseSpacingActor : HslActor
    {
    }

    class IncreaseSpacingActor : HslActor
    {
    }

    class AllUpperCaseActor : HslActor
    {
    }

    class AllLowerCaseActor : HslActor
    {
    }

    class SwitchCaseActor : HslActor
    {
    }

    class TitleCaseActor : HslActor
    {
    }

    class SentenceCaseActor : HslActor
    {
    }

    class SentenceCaseOnlyActor : HslActor
    {
    }

    class ConvertCaseDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            // Registers the converter's only mapping, between dialog item 0 and engine item 28672.
            // It is marked BothDirection, so it is used both when the dialog is filled and when
            // the engine set is built.
            converter.Add(0, 6, 28672, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BothDirection);
            return converter;
        }
    }
}
