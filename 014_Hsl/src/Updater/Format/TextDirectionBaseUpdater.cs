/*
 * Shared checkable updater for text-direction commands: each subclass passes an action ID, and the
 * checked state mirrors the frame's answer for that ID.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class TextDirectionBaseUpdater : HslCheckableUpdater
    {
        public TextDirectionBaseUpdater(int actionID)
        {
            m_ActionID = actionID;
        }

        /// <summary>
        /// Reports unchecked when no frame is current, so nothing appears selected without a frame.
        /// </summary>
        protected override bool OnIsChecked()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsCheckedAction(m_ActionID);
        }

        /// <summary>
        /// Set once by the constructor and read on each checked-state query.
        /// </summary>
        protected int m_ActionID { get; set; }
    }
}
