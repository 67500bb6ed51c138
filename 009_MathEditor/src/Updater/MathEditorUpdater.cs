/*
 * Updaters that refresh toolbar widgets from the native equation engine when the frame broadcasts
 * an update flag. MathEditorFrame sends Init after the view is created, OnCaretPositionChanged
 * when the caret moves and OnZoomSelChanged on zoom changes, while MathEditorApp.UpdaterID maps
 * actor runs to RunActor. Each updater tests the flag and acts only on the flags it handles; most
 * then cast the widget to the control type they expect and return quietly on a mismatch. Values
 * are read through MathEditorApp.Instance.AppProxy, so updates only make sense while the app
 * instance is initialised. MathEditorUpdaterFactory finds these classes by name, so renaming one
 * changes which updater a widget gets.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;

namespace MathEditor.Updater
{
    /// <summary>
    /// Flag values passed to Update. All (-1) is a catch-all that only some updaters accept, and
    /// Bold, Italic and StrikeOut ignore Init.
    /// </summary>
    internal class MathEditorUpdateFlag
    {
        public const int Init = 0;
        public const int OnColorChanged = 1;
        public const int OnCaretPositionChanged = 2;			//캐럿(Caret)의 위치가 변화된 경우
        public const int OnZoomSelChanged = 3;
        public const int RunActor = 4;
        public const int All = -1;
    }

    internal class MathEditorUpdater : IUpdater
    {
        protected int ActionID { get; set; }

        /// <summary>
        /// Enables every non-null widget unconditionally and records the action ID of its
        /// MathEditorCommand, or 0 for any other command or none. It then hands off to OnUpdate, so
        /// subclasses can read ActionID without repeating the lookup.
        /// </summary>
        public void Update(Widget widget, int flag)
        {
            if (widget == null)
                return;

            widget.IsEnabled = true;    //현재 사용가능 상태인지 여부

            MathEditorCommand cmd = null;

            if (widget.CommandRef is MathEditorCommand)
            {
                cmd = widget.CommandRef as MathEditorCommand;
                ActionID = cmd.ActionId;
            }
            else
            {
                ActionID = 0;
            }

            OnUpdate(widget, flag);
        }

        /// <summary>
        /// Does nothing here, so a widget bound to MathEditorUpdater itself is only enabled.
        /// </summary>
        protected virtual void OnUpdate(Widget widget, int flag)
        {
            
        }

        /// <summary>
        /// 사용가능 상태인지 여부
        /// </summary>
        /// <returns></returns>
        protected virtual bool OnIsEnabled()
        {
            return true;    //보여지는 거면 true
        }
    }


    public class EqZoomComboUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            // Reselects only on Init and zoom changes. The index comes straight from the native
            // side and is assigned without a range check.
            if (flag == (int)MathEditorUpdateFlag.Init ||
                flag == (int)MathEditorUpdateFlag.OnZoomSelChanged)
            {
                Combo combo = widget as Combo;
                if (combo == null)
                    return;

                combo.SelectedIndex = MathEditorApp.Instance.AppProxy.GetZoomComboIndex();
            }
        }

    }

    public class EqFontColorUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            // Refreshes on All, Init, color and caret flags, but ignores RunActor and zoom
            // changes.
            if (flag == (int)MathEditorUpdateFlag.All ||
                flag == (int)MathEditorUpdateFlag.Init ||
                flag == (int)MathEditorUpdateFlag.OnColorChanged ||
                flag == (int)MathEditorUpdateFlag.OnCaretPositionChanged)
            {
                ColorButton colorButton = widget as ColorButton;
                if (colorButton == null)
                    return;

                // Each refresh wraps the native font color in a new ColorInfo, replacing the
                // button's previous one.
                ColorInfo info = new ColorInfo(MathEditorApp.Instance.AppProxy.GetFontColor());

                colorButton.ColorInfo = info;
            }
        }
    }

    public class EqFontColorListUpdater : IUpdater
    {
        /// <summary>
        /// Runs on every flag. The key for the recent-color list is the picker's Id, with its
        /// command's name as the fallback; when both are empty the list is left unchanged.
        /// </summary>
        public virtual void Update(Widget widget, int flag)
        {
            ColorPicker button = widget as ColorPicker;
            if (button != null)
            {
                string id = button.Id;
                if (id.Length == 0) id = button.CommandRef.Name;

                if (id.Length > 0)
                {
                    // Recent colors are stored per application name and key, so two pickers with
                    // the same key share one history.
                    button.RecentColors = MathEditorApp.Instance.RecentManager.GetColors(
                        MathEditorApp.Instance.Engine.ControlEngine.PathManager.AppName, id);
                }
            }
        }
    }

    /// <summary>
    /// Font 콤보박스에 항목을 채워주고, 기본 선택값을 변경해줌
    /// </summary>
    public class FontNameComboUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            Talretec.Office.Controls.Widgets.FontNameCombo fontNameCombo = widget as Talretec.Office.Controls.Widgets.FontNameCombo;
            if (fontNameCombo == null)
                return;

            // 처음 입력시에만 아이템을 채워준다
            if(flag == (int)MathEditorUpdateFlag.Init || 
                (init == false) || 
                fontNameCombo.SelectedText.Length == 0)
            {
                // Fonts are not loaded here. The DropDownOpened handler fills the list on the
                // first opening, while the list is still empty.
                fontNameCombo.DropDownOpened += MathEditorFrame.fontNameCombo_DropDownOpened;

                fontNameCombo.HasCategory = false;
                fontNameCombo.SetTypeIcon((int)Talretec.Office.Controls.Widgets.FONTTYPE.OLD);

                init = true;
            }

            // 펼치지 않은 상태이면, 기본 선택 값을 넣어준다
            if (fontNameCombo.IsDropDownOpen == false)
            {
                // Whenever the list is closed, each update resets the displayed text to Cambria
                // Math, whatever font the caret is in.
                fontNameCombo.Text = "Cambria Math";
            }
        }
        
        private int GetImageIndex(Byte fontType)
        {
            // 비트 분석해서 폰트 아이콘 이미지 인덱스를 찾아
            short nFontType = Convert.ToInt16(fontType);
            int imgIndex = (nFontType & (short)0x08) == 0x08? (int)Talretec.Office.Controls.Widgets.FONTTYPE.OLD :
                ((nFontType & (short)0x04) == 0x04? (nFontType & 0x03) + (int)Talretec.Office.Controls.Widgets.FONTTYPE.VECTOR : nFontType & 0x03);

            return imgIndex;
        }

        /// <summary>
        /// Starts false and is kept per updater, so the first call runs the setup block even when
        /// the flag is not Init.
        /// </summary>
        bool init = false;
    }

    public class FontSizeComboUpdater : IUpdater
    {
        /// <summary>
        /// Font size limits in twips; FontSizeCombo_Loaded converts them into the combo's own unit
        /// when the combo loads.
        /// </summary>
        private const double MIN_TWIP_SIZE = 1;
        private const double MAX_TWIP_SIZE = 1638;

        /// <summary>
        /// Init only adds the fixed size list, and only to an empty combo, so repeated Init flags
        /// don't duplicate items. Caret and All flags show the current size.
        /// </summary>
        public virtual void Update(Widget widget, int flag)
        {
            // 최초엔 아이템을 채워준다
            if (flag == (int)MathEditorUpdateFlag.Init)
            {
                SpinCombo spinCombo = widget as SpinCombo;
                if (spinCombo == null)
                    return;

                // HwpEditor에 있는 값 그대로 하드코딩 해줌 (글자크기 다중화 관련 처리는 없음)
                if (spinCombo.ItemsCount == 0)
                {
                    int[] lstFontSizeStr = { 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 20, 24, 32, 48, 72 };
                    foreach (int fontSize in lstFontSizeStr)
                        spinCombo.AddItem(new Data(fontSize.ToString()));
                }
            }
            else if (flag == (int)MathEditorUpdateFlag.OnCaretPositionChanged || 
                     flag == (int)MathEditorUpdateFlag.All)
            {
                SpinCombo spinCombo = widget as SpinCombo;
                if (spinCombo == null)
                    return;

                spinCombo.Loaded += FontSizeCombo_Loaded;

                double fontsize = MathEditorApp.Instance.AppProxy.GetFontSize();
                // A size that truncates to 0, for example 0.4, shows the don't-care state instead
                // of a number. Any other value is converted from twips into the combo's unit and
                // clamped, so a value above Max shows as Max.
                if ((int)fontsize == 0)
                {
                    spinCombo.IsDontCare = true;
                }
                else
                {
                    fontsize = UnitTypeConverter.ToLogical(fontsize, UnitType.Twip, spinCombo.BaseUnit, spinCombo.Ratio);

                    if (fontsize < spinCombo.Min)
                        fontsize = spinCombo.Min;
                    else if (fontsize > spinCombo.Max)
                        fontsize = spinCombo.Max;
                    
                    spinCombo.Cur = fontsize;
                }
            }
        }

        /// <summary>
        /// Sets Min and Max once the combo has loaded, because they depend on its BaseUnit and
        /// Ratio. The clamp in Update uses whatever Min and Max hold at that moment.
        /// </summary>
        private void FontSizeCombo_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            SpinCombo fontSizeCombo = sender as SpinCombo;
            if (fontSizeCombo != null)
            {
                double dBaseUtint = fontSizeCombo.BaseUnit;
                int dRatio = fontSizeCombo.Ratio;
                fontSizeCombo.Min = UnitTypeConverter.ToLogical(MIN_TWIP_SIZE, UnitType.Twip, dBaseUtint, dRatio);
                fontSizeCombo.Max = UnitTypeConverter.ToLogical(MAX_TWIP_SIZE, UnitType.Twip, dBaseUtint, dRatio);
            }
        }
    }

    public class BoldUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            // Refreshes on All, RunActor and caret moves, so the toggle shows the native state
            // right after its action runs; Italic and StrikeOut follow the same rule.
            if (flag == (int)MathEditorUpdateFlag.All ||
                flag == (int)MathEditorUpdateFlag.RunActor ||
                flag == (int)MathEditorUpdateFlag.OnCaretPositionChanged)
            {
                Button button = widget as Button;
                if (button == null)
                    return;

                button.IsChecked = MathEditorApp.Instance.AppProxy.GetFontBold();
            }
        }
    }

    public class ItalicUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            if (flag == (int)MathEditorUpdateFlag.All ||
                flag == (int)MathEditorUpdateFlag.RunActor ||
                flag == (int)MathEditorUpdateFlag.OnCaretPositionChanged)
            {
                Button button = widget as Button;
                if (button == null)
                    return;

                button.IsChecked = MathEditorApp.Instance.AppProxy.GetFontItalic();
            }
        }
    }

    public class StrikeOutUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            if (flag == (int)MathEditorUpdateFlag.All ||
                flag == (int)MathEditorUpdateFlag.RunActor ||
                flag == (int)MathEditorUpdateFlag.OnCaretPositionChanged)
            {
                Button button = widget as Button;
                if (button == null)
                    return;

                button.IsChecked = MathEditorApp.Instance.AppProxy.GetFontStrike();
            }
        }
    }
}
