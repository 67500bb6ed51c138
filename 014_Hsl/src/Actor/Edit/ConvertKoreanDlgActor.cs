/*
 * Supplies the parameter-set converter for an HslDlgActor dialog, linking two Bool dialog items to
 * two engine keys so values can pass between the dialog set and the engine set.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using System.Windows;

namespace Hsl.Actor.Edit
{
    internal class ConvertKoreanDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Dialog set id 0 and the actor's SetId; dialog item 0 links to engine key 28672 and
            // item 1 to 28673, both Bool on each side with ConvertDir.Cmp.
            var converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, UIAppModule.PropertyType.Bool,
                28672, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            converter.Add(1, UIAppModule.PropertyType.Bool,
                28673, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);

            return converter;
        }
    }
}
