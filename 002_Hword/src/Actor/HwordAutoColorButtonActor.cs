/*
 * Applies an automatic color through the active frame's action and remembers it in an application
 * property. OnRun reads the set stored under frameProperty and builds an auto-color set from that
 * set's item 1. When nothing usable is stored, it builds a default auto-color set instead. It
 * wraps the result as item setId of a new set and executes the action. Only a successful run
 * outside preview writes a clone of that set back to the property, so the next run starts from the
 * last applied value.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Hword.Actor
{
    class HwordAutoColorButtonActor : HwordFrameActor
    {
        /// <summary>
        /// Application property key that OnRun reads the previous set from and writes the applied
        /// set to.
        /// </summary>
        protected HwordDefine.Default.FrameProperty frameProperty;
        protected HwordDefine.HwordSetId.HWORDSETID_CHAR_SHAPE setId;

        public HwordAutoColorButtonActor(HwordDefine.Default.FrameProperty property,
            HwordDefine.HwordSetId.HWORDSETID_CHAR_SHAPE id)
        {
            this.frameProperty = property;
            this.setId = id;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;
            TalretecParameterSetModule.TalretecAction action = frame.CreateAction(ActionId);
            if (action == null)
                return false;

            object storedColor;
            TalretecParameterSetModule.TalretecParameterSet sourceSet;
            TalretecParameterSetModule.TalretecParameterSet targetSet;
            bool result;

            // A missing value, or one that is not a parameter set, gives a null sourceSet and so
            // the default auto-color set.
            storedColor = HwordApp.Instance.AppProperty.GetProperty(frameProperty);
            sourceSet = storedColor as TalretecParameterSetModule.TalretecParameterSet;
            if (sourceSet == null)
            {
                targetSet = Hword.Util.HwordParameterSetUtil.ToAutoColorParameterSet();
            }
            else
            {
                // Item 1 of the stored set is the value handed to the auto-color builder.
                int value = sourceSet.GetUInt(1);
                targetSet = Hword.Util.HwordParameterSetUtil.ToAutoColorParameterSet(value);
            }

            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(1);
            set.SetItemSet((int)setId, targetSet);
            result = action.Execute(set);

            // Preview runs, where PreviewDatas is set, still execute the action but leave the
            // stored property unchanged.
            if (result && args.PreviewDatas == null)
            {
                // A clone is stored because set is disposed a few lines below, and the property
                // must keep a set that outlives this method.
                TalretecParameterSetModule.TalretecParameterSet cloneSet = new TalretecParameterSetModule.TalretecParameterSet(set.GetSetID());
                set.Clone(cloneSet);
                HwordApp.Instance.AppProperty.SetProperty(frameProperty, cloneSet);
            }

            set.Dispose();
            set = null;
            targetSet.Dispose();
            targetSet = null;
            action.Dispose();
            action = null;

            return result;
        }

        /// <summary>
        /// Converts a widget ColorInfo into a color parameter set through the office
        /// ParameterSetUtil.
        /// </summary>
        protected virtual TalretecParameterSetModule.TalretecParameterSet OnToParameterSet(Talretec.Controls.Widgets.ColorInfo colorInfo)
        {
            return Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);
        }
    }
}
