/*
 * Base for text effect actors that turn a control's value into a parameter set and run it on the
 * active frame. OnRun reads the value with GetSenderValue and builds the set with
 * CreateTalretecParameterSet, passing ItemId. It then executes the set under ActionId and disposes
 * it. Subclasses change the value reading or the set layout by overriding those two methods.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextEffectFrameActor : HwordFrameActor
    {
        #region Property

        /// <summary>
        /// Set once by the constructor; it becomes the set id and the first argument of SetFloat in
        /// the default set.
        /// </summary>
        protected int ItemId { get; set; }

        #endregion

        #region Override

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
            // The UI helper is only checked for presence, and a missing helper stops the run.
            if (uiHelper == null)
            {
                return false;
            }

            float value = GetSenderValue(args);
            TalretecParameterSet set = CreateTalretecParameterSet(value, ItemId);
            bool isExecute = frame.ExecuteSetAction(ActionId, set);
            // An override of CreateTalretecParameterSet may return null, so disposal is guarded.
            if (set != null)
            {
                set.Dispose();
            }
            set = null;

            return isExecute;
        }

        #endregion

        #region Virtual

        protected virtual TalretecParameterSet CreateTalretecParameterSet(float value, int setId)
        {
            TalretecParameterSet set = new TalretecParameterSet(setId);
            set.SetFloat(setId, (int)TalretecEffectBaseItemID.kValue, value);
            return set;
        }

        protected virtual float GetSenderValue(RunEventArgs args)
        {
            double value = 0;
            // A sender that is not number-editable yields 0, which is still sent.
            if (args.Sender is ITalretecNumberEditable)
            {
                value = (args.Sender as ITalretecNumberEditable).Value;
            }
            return (float)value;
        }

        #endregion

        #region Constructor & Destructor

        public TextEffectFrameActor(int actionID, int ItemId)
        {
            ActionId = actionID;
            this.ItemId = ItemId;
        }

        #endregion
    }

}
