/*
 * A selectable list actor using OWNER parameters whose group index is the list item id read as an
 * integer.
 */
using System.Windows;
using Talretec.Controls;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    internal class InsertSlideListActor : HslSelectEditableActor
    {
        public InsertSlideListActor()
            : base()
        {

            // Set in the constructor so the parameter type is fixed before any command uses this
            // actor.
            ParameterType = HslAppModule.ParameterType.OWNER;
        }

        /// <summary>
        /// Parses the id as a decimal integer, for example "3" gives 3 and "-2" gives -2, while
        /// "abc", an empty string or null give -1.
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
