/*
 * Base actors for color buttons and color pickers that apply the chosen color through an action on
 * the active frame. OnRun first asks OnGetColorInfo for the sender's color and converts it with
 * OnToParameterSet, then executes the action. After a successful run outside preview, it stores a
 * clone through OnSaveColorSet and adds the color to the recent colors. Subclasses change behavior
 * by overriding these hooks. The picker variant reads its color from a ColorPicker and adds a
 * further recent-color entry tagged with the picker's id.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Actor
{
    abstract class HwordColorButtonActor : HwordFrameActor
    {
        /// <summary>
        /// Property key used by the default OnSaveColorSet; the parameterless constructor leaves it
        /// as PROPERTY_NONE.
        /// </summary>
        protected HwordDefine.Default.FrameProperty property;
        protected string emptyCommandName;

        public HwordColorButtonActor()
        {
            this.property = HwordDefine.Default.FrameProperty.PROPERTY_NONE;
            this.emptyCommandName = null;
        }

        public HwordColorButtonActor(HwordDefine.Default.FrameProperty property, string emptyCommandName)
        {
            this.property = property;
            this.emptyCommandName = emptyCommandName;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;
            TalretecParameterSetModule.TalretecAction action = frame.CreateAction(ActionId);
            if (action == null)
                return false;

            // A null color is passed on unchanged; whether a set results is up to
            // OnToParameterSet.
            ColorInfo colorInfo = OnGetColorInfo(args.Sender);
            TalretecParameterSetModule.TalretecParameterSet set = OnToParameterSet(colorInfo);
            // A null set ends the run with false; the action is disposed here because the normal
            // cleanup at the end is skipped.
            if (set == null)
            {
                action.Dispose();
                return false;
            }

            bool result = action.Execute(set);
            if (result && args.PreviewDatas == null)
            {
                // The clone is built with SetId and handed to OnSaveColorSet because set itself is
                // disposed before returning.
                TalretecParameterSetModule.TalretecParameterSet cloneSet = new TalretecParameterSetModule.TalretecParameterSet(SetId);
                set.Clone(cloneSet);
                OnSaveColorSet(cloneSet);
                // A null color, such as a button without ColorInfo, still executes and saves the
                // set but adds nothing to the recent colors.
                if (colorInfo != null)
                {
                    HwordApp.RecentManager.AddColor(HwordApp.PathManager.AppName, colorInfo, 10);
                }
            }

            set.Dispose();
            action.Dispose();

            return result;
        }

        protected virtual ColorInfo OnGetColorInfo(object sender)
        {
            Talretec.Controls.Widgets.ColorButton button = sender as Talretec.Controls.Widgets.ColorButton;
            if (button == null || button.ColorInfo == null)
            {
                return null;
            }
            return button.ColorInfo;
        }

        protected virtual TalretecParameterSetModule.TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            return Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(colorInfo);
        }

        protected virtual void OnSaveColorSet(TalretecParameterSetModule.TalretecParameterSet set)
        {
            HwordApp.Instance.AppProperty.SetProperty(property, set);
        }
    }

    /// <summary>
    /// The color comes from ColorPicker.CurrentColor, and every successful base run also records a
    /// recent-color entry tagged with the picker's id.
    /// </summary>
    abstract class HwordColorPickerActor : HwordColorButtonActor
    {
        public HwordColorPickerActor()
        { }

        /// <summary>
        /// Passes an empty string as the base emptyCommandName.
        /// </summary>
        public HwordColorPickerActor(HwordDefine.Default.FrameProperty globalColorKey) : base(globalColorKey, "") { }

        protected override bool OnRun(RunEventArgs args)
        {
            bool execute = base.OnRun(args);
            if (execute)
            {
                // This check runs only after the base has already executed the action; a sender
                // that is not a ColorPicker turns a successful run into false.
                Talretec.Controls.Widgets.ColorPicker colorPanel = args.Sender as Talretec.Controls.Widgets.ColorPicker;
                if (colorPanel == null)
                {
                    return false;
                }
                string strID = colorPanel.Id;
                if (string.IsNullOrEmpty(strID))
                {
                    strID = colorPanel.CommandRef.Name;
                }
                // Unlike the base call, this entry is added for preview runs as well, with the Id
                // or, when the Id is empty, the command name as the tag.
                HwordApp.RecentManager.AddColor(HwordApp.PathManager.AppName, colorPanel.CurrentColor, 10, strID);
                return true;
            }

            return execute;
        }

        protected override ColorInfo OnGetColorInfo(object sender)
        {
            Talretec.Controls.Widgets.ColorPicker picker = sender as Talretec.Controls.Widgets.ColorPicker;
            if (picker == null || picker.CurrentColor == null)
            {
                return null;
            }
            return picker.CurrentColor;
        }
    }
}
