/*
 * Runs an editable combo's action through OnRun and, when that returns false, writes GetPrevItem
 * back into the sender's text. A subclass overrides OnRun to apply the edit and GetPrevItem to
 * supply the text that is restored.
 */
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace MathEditor.Actor
{
    abstract class EqEditableComboActor : IActor
    {
        public enum TestEvent : int
        {
            click,
            enter,
            killfocus
        }


        public virtual bool Run(RunEventArgs args)
        {
            TestEvent eType = TestEvent.enter;
            bool result;

            // eType is fixed to enter, so the result comes from OnRun; a true result leaves the
            // sender's text as typed.
            switch (eType)
            {
                case TestEvent.click:
                case TestEvent.enter:
                    result = OnRun(args);
                    break;
                case TestEvent.killfocus:
                    result = false;
                    break;
                default:
                    return false;
            };

            // On failure, the editable text is reverted to GetPrevItem. Sender must implement
            // ITalretecTextEditable, or a null dereference follows.
            if (result == false)
            {
                ITalretecTextEditable comboBox
                                                    = args.Sender as ITalretecTextEditable;
                comboBox.Text = GetPrevItem();

            }


            return result;
        }

        virtual protected bool OnRun(RunEventArgs args)
        {
            return true;
        }

        /// <summary>
        /// Called only when OnRun returns false; its return value replaces the sender's text.
        /// </summary>
        virtual protected string GetPrevItem()
        {
            return "";      //base 클래스이기 때문에 그냥 빈 문자열 돌려 줌.
        }


        public void Dispose()
        {
        }
    }
}
