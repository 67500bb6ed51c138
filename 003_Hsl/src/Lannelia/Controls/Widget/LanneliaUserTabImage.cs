/*
 * Tab image that remembers one user tab's type, position and index in the view model list so a
 * click handler can report them; the parameterless form leaves the index at -1.
 */
using Hsl.Controls.ViewModel;
namespace Lannelia.Controls.Widget
{
    using Talretec.Controls.Native;
    using Lannelia.Controls.ViewModel;

    public class LanneliaUserTabImage : ImageImpl
    {
        public UserTabType tabType;
        public double position;
        public int userTabIndex = -1;

        public LanneliaUserTabImage()
        {

        }

        public LanneliaUserTabImage(UserTabType tabType, double position, int index)
        {
            this.tabType = tabType;
            this.position = position;
            this.userTabIndex = index;
        }
    }
}
