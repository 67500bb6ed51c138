/*
 * Declares the checkable text-direction updaters. Four of them only pass their action ID to
 * TextDirectionBaseUpdater, which checks that single action. The word-art updater extends
 * HslCheckableUpdater directly because it must combine two actions into one checked state.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    /// <summary>
    /// Checked state comes from CmdTextDirectionHorizontal through the base class.
    /// </summary>
    class TextDirectionHorizontalUpdater : TextDirectionBaseUpdater
    {
        public TextDirectionHorizontalUpdater()
            : base(UserActionID.CmdTextDirectionHorizontal)
        {
        }
    }
    /// <summary>
    /// Checked state comes from CmdTextDirectionEastAsianVertical through the base class.
    /// </summary>
    class TextDirectionEastAsianVerticalUpdater : TextDirectionBaseUpdater
    {
        public TextDirectionEastAsianVerticalUpdater()
            : base(UserActionID.CmdTextDirectionEastAsianVertical)
        {
        }
    }
    /// <summary>
    /// Checked state comes from CmdTextDirectionVertical through the base class.
    /// </summary>
    class TextDirectionVerticalUpdater : TextDirectionBaseUpdater
    {
        public TextDirectionVerticalUpdater()
            : base(UserActionID.CmdTextDirectionVertical)
        {
        }
    }
    /// <summary>
    /// Checked state comes from CmdTextDirectionVertical270 through the base class.
    /// </summary>
    class TextDirectionVertical270Updater : TextDirectionBaseUpdater
    {
        public TextDirectionVertical270Updater()
            : base(UserActionID.CmdTextDirectionVertical270)
        {
        }
    }
    class TextDirectionWordArtVerticalUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Checked when either word-art direction is active, left-to-right or right-to-left, so
        /// both variants light the one item; it is false without a frame.
        /// </summary>
        protected override bool OnIsChecked()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return (frame.IsCheckedAction(UserActionID.CmdTextDirectionWordArtVertical) ||
                    frame.IsCheckedAction(UserActionID.CmdTextDirectionWordArtVerticalRtl));
        }
    }
}
