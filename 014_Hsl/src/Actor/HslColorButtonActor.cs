/*
 * Runs a colour command. It reads a ColorInfo from the sender, converts it to a parameter set and
 * executes the actor's action on the current frame. Subclasses may override how the colour is
 * read, converted or saved. When no colour is available, the created action is disposed and a
 * named fallback command may run instead. After a successful run without preview data, the
 * parameters are copied into a new set, stored under the global colour key, and the colour is
 * added to the recent colours.
 */
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using static Hsl.Define.HslDef;
using HslAppModule;


namespace Hsl.Actor
{
    /// <summary>
    /// Hsl색깔버튼Command 처리자 Base class
    /// </summary>
    abstract class HslColorButtonActor : HslFrameActor
    {
        /// <summary>
        /// Property key under which OnSaveColorSet stores the last applied colour set.
        /// </summary>
        protected HslFrameProperty globalColorKey;
        /// <summary>
        /// Name of the command run through the actor manager when no colour can be read. With null
        /// or empty, that case simply returns false.
        /// </summary>
        string emptyCommandName = null;

        public HslColorButtonActor(HslFrameProperty globalColorKey, string emptyCommandName)
        {
            this.globalColorKey = globalColorKey;
            this.emptyCommandName = emptyCommandName;
        }

        /// <summary>
        /// Returns false without running anything if there is no current frame or the action cannot
        /// be created.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var action = frame.CreateAction(ActionId);
            if (action == null)
                return false;

            var colorInfo = this.OnGetColorInfo(args.Sender);
            if(colorInfo == null)
            {
                // On each early return after creation, the action is disposed before leaving.
                action.Dispose();
                if (string.IsNullOrEmpty(this.emptyCommandName) == false)
                    return HslApp.ActorManager.Run(this.emptyCommandName, null);

                return false;
            }

            var parameterSet = this.OnToParameterSet(colorInfo);
            if(parameterSet == null)
            {
                action.Dispose();
                return false;
            }

            bool result = action.Execute(parameterSet);
            // Only a real run, meaning no preview data, is saved as the last colour and recorded
            // in recent colours. Previews execute the action but leave both untouched.
            if(result == true && args.PreviewDatas == null)
            {
                // A fresh set keyed by this actor's SetId receives a clone of the executed
                // parameters before parameterSet is disposed below.
                TalretecParameterSet lastSet = new TalretecParameterSet(this.SetId);
                parameterSet.Clone(lastSet);
                this.OnSaveColorSet(lastSet);
                HslApp.RecentManager.AddColor(HslApp.PathManager.AppName, colorInfo, 10, null);
            }
            parameterSet.Dispose();
            action.Dispose();
            return result;
        }


        protected virtual ColorInfo OnGetColorInfo(object sender)
        {
            ColorButton button = null;
            if(sender is ColorButton)
            {
                button = sender as ColorButton;
            }

            if (button == null)
                return null;

            return button.ColorInfo;
        }

        protected virtual TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            return ParameterSetUtil.ToColorParameterSet(colorInfo);
        }

        protected virtual void OnSaveColorSet(TalretecParameterSet set)
        {
            HslApp.Instance.AppProperty.SetProperty(this.globalColorKey, set);
        }
    }
}
