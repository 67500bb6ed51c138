/*
 * Selectable actor for color schemes that sets ParameterType to ColorSchema.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Actor.DesignMG {
    class ApplyColorSetAgreePageActor : HslSelectEditableActor {
        public ApplyColorSetAgreePageActor() {
            this.ParameterType = ParameterType.ColorSchema;
        }

        /// <summary>
        /// The control id, read as an integer, is the group number: "3" gives 3, and a non-numeric
        /// id gives -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id) {
            int ret = 0;
            if (!int.TryParse(id, out ret))
                return -1;
            return ret;
        }
    }
}
