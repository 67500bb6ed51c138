/*
 * On update, only asks the framework to refresh with code 7; nothing else runs.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;

namespace Hsl.Actor.Table
{
    class SelectTableActor : Hsl.Actor.HslActor
    {
        protected override void OnUpdate()
        {
            HslApp.Framework.Update(7);
        }
    }
}
