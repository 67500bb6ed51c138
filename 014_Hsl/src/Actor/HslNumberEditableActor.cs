/*
 * Applies the value of a numeric widget by executing the actor's action, with a parameter set the
 * subclass builds from that value. Previous-type commands run inside a continuous action, which
 * this call starts if none is active, and afterwards the marker's PauseRecord is called with true.
 * A non-previous command first calls PauseRecord(false) when a continuous action is active, then
 * executes and ends the continuous action. Ids listed in HslActorExcutable are skipped for
 * previous commands.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using System.Windows;
using System.Windows.Threading;

namespace Hsl.Actor
{
    /// <summary>
    /// 숫자를 가지고잇는 위젯처리자
    /// </summary>
    abstract class HslNumberEditableActor : HslFrameActor
    {
        /// <summary>
        /// Return null to run the action without parameters. A returned set is disposed by OnRun
        /// after execution.
        /// </summary>
        protected abstract TalretecParameterSet OnGetParameterSet(double value);

        protected override bool OnRun(RunEventArgs args)
        {
            if (HslActorExcutable.IsRealExcutive(args, this.ActionId) == false)
                return false;

            //Widget 데이터를 처리한 이후의 값을(값)가지고 옵니다.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            ITalretecNumberEditable iTalretecNumberEditable = args.Sender as ITalretecNumberEditable;
            if (iTalretecNumberEditable == null)
                return false;

          
            // isStartAction records whether this call began the continuous action, so that only
            // that call pauses recording afterwards. Example: the first preview finds no
            // continuous action, starts one and later calls PauseRecord(true). A second preview
            // finds one already started and skips both steps.
            bool isPrevious = CommandTypeUtil.IsPrevious(args.CommandType);
            bool isStartAction = false;
            if (isPrevious == true)
            {
                if (frame.IsStartContinuousAction == false)
                {
                    frame.StartContinuousAction();
                    isStartAction = true;
                }
            }
            else
            {
                if (frame.IsStartContinuousAction == true)
                {
                    if (frame.GetMarker() != null)
                        frame.GetMarker().PauseRecord(false);
                }
            }

            double value = iTalretecNumberEditable.Value;
            TalretecParameterSet parameterSet = OnGetParameterSet(value);
            if (parameterSet == null)
            {
                frame.ExecuteAction(this.ActionId);
            }
            else
            {
                frame.ExecuteSetAction(this.ActionId, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
            }

            if (isPrevious == true)
            {
                if (isStartAction == true)
                {
                    if (frame.GetMarker() != null)
                        frame.GetMarker().PauseRecord(true);
                }
            }
            else
            {
                // A non-previous run always ends the continuous action, whether or not one was
                // active.
                frame.EndContinuousAction();
            }
            return true;
        }
    }
}
