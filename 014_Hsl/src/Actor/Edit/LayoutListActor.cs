/*
 * Selectable list actor with OWNER parameters; list item ids are read as integer group indexes.
 */
using Talretec.Controls;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    internal class LayoutListActor : HslSelectEditableActor
    {
        public LayoutListActor()
            : base()
        {

            // Fixed in the constructor, before any command can use the actor.
            ParameterType = HslAppModule.ParameterType.OWNER;
        }

        /// <summary>
        /// For example "5" gives 5, while null, "" or "x5" give -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {

            var ret = 0;

            if (int.TryParse(id, out ret) == false)
            {
                return -1;
            }
            else
            {
                return ret;
            }
        }
    }
}
