/*
 * Selectable actor that uses the control id, read as an integer, as the group number. A
 * non-numeric id gives -1.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using HslAppModule;
namespace Hsl.Actor.DesignMG {
    class ApplyFontAgreePageActor : HslSelectEditableActor {
        protected override int OnGetGroupIndex(string id) {
            int ret = 0;
            if (!int.TryParse(id, out ret))
                return -1;
            return ret;
        }
    }
}
