/*
 * Three frame actors turn image-fill controls into nested parameter sets and send them to the
 * current frame through ExecuteSetAction with action 45448. Each one builds an outer set keyed by
 * SetId, places a 32787 set under its key 40966, adds 40962 = 3, executes the action, then
 * disposes the inner sets before the outer one and returns the action's result. SetTileStyleActor
 * reads a Check. ImageStretchWidgetSetActor reads four percentage Spins from the sender panel.
 * ImageTileWidgetSetActor reads nine alignment Buttons, four Spins and an optional Combo. The
 * stretch and tile actors write different values to key 40966 of the 32787 set.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Hsl.Define;
using HslAppModule;
using HShow.Controls;
using TalretecParameterSetModule;
using System;
using System.Windows;

namespace Hsl.Actor.Shape
{
    /// <summary>
    /// 设置图片填充类型
    /// </summary>
    internal class SetTileStyleActor : HslFrameActor
    {
        /// <summary>
        /// 动作类型
        /// </summary>
        protected int actionID = -1;

        /// <summary>
        /// 设置动作ID
        /// </summary>
        public SetTileStyleActor()
        {
            // The -1 field initializer is overwritten here, so every instance runs action 45448.
            actionID = 45448;
        }

        /// <summary>
        /// 响应
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected override bool OnRun(RunEventArgs args)
        {
            // Each guard returns false before any set is built: no args, no current frame, or a
            // sender that is not a Check.
            if (args == null)
                return false;

            var current = HslApp.Instance.Current;
            if (current == null)
                return false;

            var check = args.Sender as Check;
            if (check == null)
                return false;

            //构造参数
            var set = new TalretecParameterSet(this.SetId);
            var rect_palette = new TalretecParameterSet(32787);
            // A checked box writes 0 and an unchecked one writes 1, the same value the stretch
            // actor writes to this key; IsChecked must hold a value because .Value is read.
            rect_palette.SetUInt(40966, 6, check.IsChecked.Value ? 0: 1);
            set.SetItemSet(40966, rect_palette);
            set.SetUInt(40962, 6, 3);

            // The frame runs the action with the outer set; both sets are disposed only after this
            // call returns, inner set first.
            bool bRet = current.ExecuteSetAction(this.actionID, set);

            rect_palette.Dispose();
            rect_palette = null;
            set.Dispose();
            set = null;

            return bRet;
        }
    }

    /// <summary>
    /// 设置图片对象填充为拉伸的参数
    /// </summary>
    internal class ImageStretchWidgetSetActor : HslFrameActor
    {
        /// <summary>
        /// 设置动作类型
        /// </summary>
        protected int actionID = -1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageStretchWidgetSetActor()
        {
            // Same action id as the other fill actors in this file.
            actionID = 45448;
        }

        /// <summary>
        /// 响应函数
        /// </summary>
        /// <param name="args">响应参数传递对象</param>
        /// <returns>返回是否执行成功</returns>
        protected override bool OnRun(RunEventArgs args)
        {
            // Returns false when no frame is current or when the sender is not a Linear panel.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            Linear LinearPanel = args.Sender as Linear;
            if (LinearPanel == null)
                return false;

            // The panel must contain all four Spins, because each Value is read directly below.
            Spin LeftWidget = LinearPanel.Find("IDC_StretchLeft", true) as Spin;
            Spin RightWidget = LinearPanel.Find("IDC_StretchRight", true) as Spin;
            Spin TopWidget = LinearPanel.Find("IDC_StretchTop", true) as Spin;
            Spin BottomWidget = LinearPanel.Find("IDC_StretchBottom", true) as Spin;

            // Spin values are percentages: 25 becomes 0.25f and 100 becomes 1.0f.
            float fleft = Convert.ToSingle(LeftWidget.Value / 100.0);
            float fright = Convert.ToSingle(RightWidget.Value / 100.0);
            float ftop = Convert.ToSingle(TopWidget.Value / 100.0);
            float fbottom = Convert.ToSingle(BottomWidget.Value / 100.0);

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet rect_palette = new TalretecParameterSet(32787);
            TalretecParameterSet area_palette = new TalretecParameterSet(32769);

            // The keys do not follow left-top-right-bottom order: right goes to 40963 and top goes
            // to 40962.
            area_palette.SetFloat(40961, 10, fleft);
            area_palette.SetFloat(40963, 10, fright);
            area_palette.SetFloat(40962, 10, ftop);
            area_palette.SetFloat(40964, 10, fbottom);

            // The edge set is nested under key 40972 of the 32787 set, which in turn sits under
            // key 40966 of the outer set.
            rect_palette.SetItemSet(40972, area_palette);

            // This is fixed at 1 here, while the tile actor writes its Combo-derived value to the
            // same key.
            rect_palette.SetUInt(40966, 6, 1);
            set.SetItemSet(40966, rect_palette);
            set.SetUInt(40962, 6, 3);

            bool bRet = frame.ExecuteSetAction(this.actionID, set);

            // Disposal runs innermost first, after ExecuteSetAction has used all three sets.
            area_palette.Dispose();
            area_palette = null;
            rect_palette.Dispose();
            rect_palette = null;
            set.Dispose();
            set = null;

            return bRet;
        }
    }

    /// <summary>
    /// 设置图片对象填充为平铺的参数
    /// </summary>
    internal class ImageTileWidgetSetActor : HslFrameActor
    {
        /// <summary>
        /// 动作类型
        /// </summary>
        protected int actionID = -1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageTileWidgetSetActor()
        {
            // Same action id 45448.
            actionID = 45448;
        }

        /// <summary>
        /// 响应函数
        /// </summary>
        /// <param name="args">响应参数传递对象</param>
        /// <returns>返回是否执行成功</returns>
        protected override bool OnRun(RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            Linear LinearPanel = args.Sender as Linear;
            if (LinearPanel == null)
                return false;

            // The nine alignment Buttons form a 3x3 grid; all of them must exist in the panel,
            // since IsChecked is read directly.
            Button ButtonLeftTop = LinearPanel.Find("IDC_TileLeftTop", true) as Button;
            Button ButtonTop = LinearPanel.Find("IDC_TileTop", true) as Button;
            Button ButtonRightTop = LinearPanel.Find("IDC_TileRightTop", true) as Button;

            Button ButtonLeft = LinearPanel.Find("IDC_TileLeft", true) as Button;
            Button ButtonCenter = LinearPanel.Find("IDC_TileCenter", true) as Button;
            Button ButtonRight = LinearPanel.Find("IDC_TileRight", true) as Button;

            Button ButtonLeftBottom = LinearPanel.Find("IDC_TileLeftBottom", true) as Button;
            Button ButtonBottom = LinearPanel.Find("IDC_TileBottom", true) as Button;
            Button ButtonRightBottom = LinearPanel.Find("IDC_TileRightBottom", true) as Button;

            Spin SpinTileOffsetX = LinearPanel.Find("IDC_TileOffsetX", true) as Spin;
            Spin SpinTileOffsetY = LinearPanel.Find("IDC_TileOffsetY", true) as Spin;
            Spin SpinTileScaleX = LinearPanel.Find("IDC_TileScaleX", true) as Spin;
            Spin SpinTileScaleY = LinearPanel.Find("IDC_TileScaleY", true) as Spin;
            Combo TileSymmetry = LinearPanel.Find("IDC_TileSymmetry", true) as Combo;

            // Buttons are tested in grid order and each match overwrites nAlign, so the last
            // checked one wins. With Top and Center both checked the result is 4; with none
            // checked it stays 0.
            int nAlign = 0;
            if (ButtonLeftTop.IsChecked == true)
            {
                nAlign = 0;
            }
            if (ButtonTop.IsChecked == true)
            {
                nAlign = 1;
            }
            if (ButtonRightTop.IsChecked == true)
            {
                nAlign = 2;
            }
            if (ButtonLeft.IsChecked == true)
            {
                nAlign = 3;
            }
            if (ButtonCenter.IsChecked == true)
            {
                nAlign = 4;
            }
            if (ButtonRight.IsChecked == true)
            {
                nAlign = 5;
            }
            if (ButtonLeftBottom.IsChecked == true)
            {
                nAlign = 6;
            }
            if (ButtonBottom.IsChecked == true)
            {
                nAlign = 7;
            }
            if (ButtonRightBottom.IsChecked == true)
            {
                nAlign = 8;
            }
            // Offsets pass through unscaled, while scales are percentages: a scale Spin of 150
            // gives 1.5f.
            float ftileOffsetX = Convert.ToSingle(SpinTileOffsetX.Value);
            float ftileOffsetY = Convert.ToSingle(SpinTileOffsetY.Value);
            float ftileScaleX = Convert.ToSingle(SpinTileScaleX.Value / 100.0);
            float ftileScaleY = Convert.ToSingle(SpinTileScaleY.Value / 100.0);
            int ncombSel = 0;
            // The Combo is optional. When it is absent, or its index is outside 0 to 3, ncombSel
            // stays 0. Otherwise index 0 gives 0, 1 gives 3, 2 gives 2 and 3 gives 4.
            if (TileSymmetry != null)
            {
                switch (TileSymmetry.SelectedIndex)
                {
                    case 0:
                        ncombSel = 0;
                        break;
                    case 1:
                        ncombSel = 3;
                        break;
                    case 2:
                        ncombSel = 2;
                        break;
                    case 3:
                        ncombSel = 4;
                        break;
                }
            }

            TalretecParameterSet tileSet = new TalretecParameterSet(this.SetId);
            TalretecParameterSet rect_palette = new TalretecParameterSet(32787);
            // All tile values go straight into the 32787 set, without the extra nested area set
            // that the stretch actor uses.
            rect_palette.SetFloat(40967, 10, ftileOffsetX);
            rect_palette.SetFloat(40968, 10, ftileOffsetY);
            rect_palette.SetFloat(40969, 10, ftileScaleX);
            rect_palette.SetFloat(40970, 10, ftileScaleY);
            rect_palette.SetUInt(40971, 6, nAlign);
            rect_palette.SetUInt(40966, 6, ncombSel);

            tileSet.SetItemSet(40966, rect_palette);
            tileSet.SetUInt(40962, 6, 3);

            // Only one inner set exists here, so it is disposed and then the outer set.
            bool bRet = frame.ExecuteSetAction(this.actionID, tileSet);
            rect_palette.Dispose();
            rect_palette = null;
            tileSet.Dispose();
            tileSet = null;

            return bRet;
        }
    }
}
