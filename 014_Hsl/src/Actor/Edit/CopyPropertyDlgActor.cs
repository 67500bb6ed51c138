/*
 * Builds a one-entry converter for an HslDlgActor, linking dialog item 0 to engine key 28672 as
 * Bool in both sets.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using System.Windows;

namespace Hsl.Actor.Edit
{
    internal class CopyPropertyDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog side uses set id 0 while the engine side uses the actor's SetId, the same
            // pattern as the other dialog actors here.
            var converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, UIAppModule.PropertyType.Bool,
                28672, UIAppModule.PropertyType.Bool, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Cmp);
            return converter;
        }
    }
}
