/*
 * Connects a vertical ruler control to the document view. The host calls UpdateRuler,
 * UpdateRulerPos, StartTabSpaceEdit and the other interface methods, which store page, object,
 * zoom and scroll values in fields, and UpdateRenderData then converts them to device-independent
 * positions on the control's ViewModel before the control is told to redraw. Mouse gestures on the
 * control arrive through the events wired in RegisterEvent, and each gesture runs as start, move,
 * then commit or cancel, for indents, user tab stops or the default tab step. While a gesture
 * runs, the handlers share guidelinePosition, selectedUserTabsImage and the origin fields.
 * Committed changes go to the ruler proxy, after which the tab list is rebuilt from the proxy and
 * the ruler redrawn.
 */
using Talretec.Controls;
using Lannelia.Controls.ViewModel;
using Hsl.Controls.ViewModel;
using Lannelia.Controls.Widget;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LanneliaApp = Hsl.HslApp;
using LanneliaRulerUtil = Hsl.Ruler.HslRulerUtil;
using ILanneliaRuler = Hsl.Ruler.IHslRuler;
using LanneliaRulerProxy = HslAppModule.HslRulerProxy;
using LanneliaRulerLineStartPos = HslAppModule.HslRulerLineStartPos;
using LanneliaViewProxy = HslAppModule.HslViewProxy;
using LanneliaRenderConverter = Hsl.Util.HslRenderConverter;

namespace Lannelia.Ruler
{
    public class LanneliaVerticalRuler : ILanneliaRuler, IDisposable
    {
        #region 成员变量

        private const int userTabMaxCount = 20;

        /// <summary>
        /// Smallest allowed default tab step, in the same logical units as the nNormalTabSize
        /// passed to StartTabSpaceEdit. StartTabSpaceEdit raises smaller sizes to this value, and
        /// StartStandardTab converts it to a device minimum for dragging.
        /// </summary>
        private const double minStandartTapSize = 182880D;

        /// <summary>
        /// Zoom as a factor, not a percentage: UpdateRuler stores 150 as 1.5. Every
        /// logical-to-device conversion in this class scales by it, so it must be updated before
        /// UpdateRenderData or UpdateUserTabList runs.
        /// </summary>
        private double zoom = 1;

        /// <summary>
        /// The view returned by View. Its ViewModel holds every computed position, and its events
        /// drive the gesture handlers. Dispose sets it to null.
        /// </summary>
        private LanneliaVerticalRulerCtrl rulerCtrl;

        /// <summary>
        /// Receives every committed indent and tab change and supplies the current tab stops, line
        /// start positions and focus state. Several handlers check it for null before using it.
        /// </summary>
        private LanneliaRulerProxy rulerProxy;

        /// <summary>
        /// Passed unchanged to the proxy in the constructor and returned by Type.
        /// </summary>
        private int type;

        /// <summary>
        ///  逻辑单位
        /// </summary>
        private int pageTop;

        /// <summary>
        ///  逻辑单位
        /// </summary>
        private int pageBottom;

        /// <summary>
        ///  逻辑单位
        /// </summary>
        private int objectTop;

        /// <summary>
        ///  逻辑单位
        /// </summary>
        private int objectBottom;

        /// <summary>
        ///  逻辑单位
        /// </summary>
        private int viewOffset;

        /// <summary>
        ///  逻辑单位
        /// </summary>
        private int zeroPosition;

        /// <summary>
        ///  逻辑单位
        /// </summary>
        private double guidelinePosition;

        /// <summary>
        /// Index into ViewModel.UserTabs of the tab being added or dragged, or -1 when no tab
        /// gesture is active. MoveUserTab and InsertUserTab return early while it is -1.
        /// </summary>
        private int selectedUserTabsImage = -1;

        /// <summary>
        /// Position where the current user tab drag began, relative to the object's start.
        /// InsertUserTab uses it when the tab is dropped at or before the start, and
        /// UpdateRenderData copies it to ViewModel.UserTabPos.
        /// </summary>
        private double originUserTabPos;

        /// <summary>
        /// Latest drag position of the user tab, relative to the object's start. It is written in
        /// MoveUserTab and recomputed in InsertUserTab.
        /// </summary>
        private double moveUserTabPos;

        /// <summary>
        /// When set, InsertUserTab sends a space of 0 instead of the drop position and then clears
        /// the flag.
        /// </summary>
        private bool isUserTabStartPos;

        /// <summary>
        /// Absolute ruler position where the default-tab drag started. It includes the object start
        /// and the view offset, and the move and commit handlers measure the drag from it.
        /// </summary>
        private double originStandardTabPos;

        /// <summary>
        /// Which default tab stop is being dragged, counted as the divisor for spreading the drag
        /// distance across intervals. It is set back to 0 when the drag ends or is cancelled.
        /// </summary>
        private int moveStandardIndex;

        /// <summary>
        /// Device-independent minimum for the dragged default tab step. It is recomputed at each
        /// drag start so that it follows the current zoom.
        /// </summary>
        private double minStandardTapDeviceSize;

        /// <summary>
        /// Default tab step in logical units, already raised to at least minStandartTapSize by
        /// StartTabSpaceEdit.
        /// </summary>
        private double normalTabSize;

        /// <summary>
        /// Guards Dispose so that a second call does nothing.
        /// </summary>
        private bool disposed;
        #endregion

        #region 构造函数

        /// <summary>
        /// The control is created before RegisterEvent runs, because RegisterEvent subscribes only
        /// when rulerCtrl is non-null.
        /// </summary>
        public LanneliaVerticalRuler(LanneliaViewProxy viewProxy, int type)
        {
            this.type = type;

            rulerCtrl = new LanneliaVerticalRulerCtrl();

            rulerProxy = new LanneliaRulerProxy(viewProxy, type);

            RegisterEvent();
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Public disposal path. It always passes true, because the class defines no finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Handlers are detached before the control is disposed and nulled, since UnregisterEvent
        /// needs the live rulerCtrl. After this, View returns null.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                rulerCtrl.Dispose();
                rulerCtrl = null;

                if (null != rulerProxy)
                {
                    rulerProxy.Dispose();
                    rulerProxy = null;
                }
            }

            disposed = true;
        }
        #endregion

        #region 成员函数

        /// <summary>
        /// 拖拽---开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_StartMoveIndent(object sender, LanneliaChangeIndentEventArgs e)
        {
            // With no proxy the event is left untouched and no drag begins.
            if (null != rulerProxy)
            {
                // SelectionType.noSelection（【退格键】，会导致selectionType = -1）  并且WeedWindow==HSLWEB_WINDOW_ALIAS
                if (!rulerProxy.IsFocusTextEditor())
                {
                    // Handled=false reports the press back as not taken when the text editor lacks
                    // focus, so no indent drag starts.
                    e.Handled = false;
                    return;
                }

                rulerProxy.SetTabEditing(true);

                // The start position is used as given, without snapping. Snapping begins with the
                // first mouse move.
                SetIndentMovePosition(e.IndentType, e.Position);

                // 绘画标尺参考线
                DrawTabSpaceGuideline(e.Position + rulerCtrl.ViewModel.ViewOffset);

                // Stored with the view offset added, matching the value just drawn, so that later
                // handlers can repeat the guideline call at the same spot.
                guidelinePosition = e.Position + rulerCtrl.ViewModel.ViewOffset;

                e.Handled = true;
            }
        }

        /// <summary>
        /// 设置/重设缩进---完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_ChangeIndent(object sender, LanneliaChangeIndentEventArgs e)
        {
            // Commit order matters: the guideline call is repeated at the stored position before
            // SetIndentPosition sends the new value to the proxy.
            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(false);

                SetIndentMovePosition(e.IndentType, e.Position);

                // 标尺参考线
                DrawTabSpaceGuideline(guidelinePosition);

                SetIndentPosition(e.IndentType, e.Position);
            }

            // Reset even when there is no proxy, so that the next gesture starts from 0.
            guidelinePosition = 0;
        }

        /// <summary>
        /// Runs for each mouse move during an indent drag. Unless Ctrl is held, the position is
        /// snapped to whole ruler intervals. The marker and the guideline follow the snapped value.
        /// </summary>
        private void rulerCtrl_MouseMoveIndent(object sender, LanneliaChangeIndentEventArgs e)
        {
            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(true);

                double position = SnapPosition(e.Position);

                SetIndentMovePosition(e.IndentType, position);

                // The guideline calls happen only when the snapped position changes. The stored
                // position is repeated first and the new one drawn second, so there is one call
                // per position that was drawn.
                if (guidelinePosition != position)
                {
                    // 标尺参考线
                    DrawTabSpaceGuideline(guidelinePosition);

                    // 绘画标尺参考线
                    DrawTabSpaceGuideline(position + rulerCtrl.ViewModel.ViewOffset);

                    guidelinePosition = position + rulerCtrl.ViewModel.ViewOffset;
                }
            }
        }

        /// <summary>
        /// 取消拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_CancelMoveIndent(object sender, LanneliaChangeIndentEventArgs e)
        {
            // Nothing reaches the proxy on cancel. UpdateRenderData re-reads the committed indent
            // positions from the proxy, and the ruler is redrawn from them.
            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(false);

                // 标尺参考线
                DrawTabSpaceGuideline(guidelinePosition);
            }

            UpdateRenderData();

            // 重绘标尺
            rulerCtrl.UpdateStandardTab();

            guidelinePosition = 0;
        }

        /// <summary>
        /// 添加用户制表位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_ClickUserTab(object sender, LanneliaChangeUserTabEventArgs e)
        {
            // Adds a new user tab at the click point. The focus check mirrors the one in
            // rulerCtrl_StartMoveIndent.
            if (null != rulerProxy)
            {
                // SelectionType.noSelection（【退格键】，会导致selectionType = -1）  并且WeedWindow==HSLWEB_WINDOW_ALIAS
                if (!rulerProxy.IsFocusTextEditor())
                {
                    e.Handled = false;
                    return;
                }

                rulerProxy.SetTabEditing(true);
            }

            // 用于设备单位的标尺坐标
            double deviceCoord = SnapPosition(e.Position);

            // 用于设备单位表示的相对
            double relativeCoord = deviceCoord - GetObjectStart() + rulerCtrl.ViewModel.ViewOffset;

            // 标尺参考线
            DrawTabSpaceGuideline(deviceCoord + rulerCtrl.ViewModel.ViewOffset);
            guidelinePosition = deviceCoord + rulerCtrl.ViewModel.ViewOffset;

            //更新设备原始坐标
            originUserTabPos = relativeCoord;

            // 判断是否翻转
            if (rulerCtrl.ViewModel.IsRevertState)
            {
                // When flipped, the distance is counted back from ObjectStart, which
                // UpdateRenderData set to the object's bottom edge. With ObjectStart 400, offset
                // 10 and coordinate 200, the distance is 210.
                relativeCoord = rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset - deviceCoord;
            }

            double standardCoord = LanneliaRulerUtil.DeviceToInterval(relativeCoord, zoom, false);

            //更新当前制表位路径
            selectedUserTabsImage = rulerProxy.AddUserTab((float)standardCoord);

            // AddUserTab returns the new tab's index, which later move and insert events use. The
            // inactive image is chosen from the proxy's current tab type.
            SetUserTabInactiveImage((UserTabType)rulerProxy.GetUserTabType());
            
            // The list is rebuilt from the proxy before redrawing, so the new tab appears at its
            // stored position.
            UpdateUserTabList();

            // 重绘标尺
            UpdateRenderData();
            rulerCtrl.UpdateUserTab();
            rulerCtrl.UpdateStandardTab();
            
            e.Handled = true;
        }

        /// <summary>
        /// 移动结束（插入）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_InsertUserTab(object sender, LanneliaChangeUserTabEventArgs e)
        {
            // Ends a user tab drag and commits it to the proxy. The editing flag is cleared even
            // when no tab is selected.
            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(false);
            }

            if (-1 == selectedUserTabsImage)
            {
                return;
            }

            // 标尺参考线
            DrawTabSpaceGuideline(guidelinePosition);

            rulerCtrl.ViewModel.ModifyUserTabType = UserTabType.None;

            // 计算中间制表位的与开始位置差
            moveUserTabPos = SnapPosition(e.Position) - rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset;

            // 判断是否翻转
            if (rulerCtrl.ViewModel.IsRevertState)
            {
                moveUserTabPos = rulerCtrl.ViewModel.ObjectStart - rulerCtrl.ViewModel.ViewOffset - SnapPosition(e.Position);
            }
            
            // 计算逻辑单位
            double movePos = LanneliaRulerUtil.DeviceToInterval(moveUserTabPos, zoom, false); //逻辑单位
            double originPos = LanneliaRulerUtil.DeviceToInterval(originUserTabPos, zoom, false); //逻辑单位

            // 计算标尺坐标
            double standardCoord = CoordinateUtil.DipToPixel(LanneliaRulerUtil.IntervalToLogical(movePos, true) ,true);

            if (null != rulerProxy)
            {
                {

                    // In add mode the tab is placed at the drop point. A drop at or before the
                    // object start (moveUserTabPos ≤ 0) falls back to the position recorded when
                    // the drag began.
                    if (rulerCtrl.ViewModel.IsAddUserTab)
                    {
                        //更新当前制表位路径
                        rulerProxy.SetUserTabPos(selectedUserTabsImage, (float)standardCoord);

                        //添加时修改制表位坐标与距离位置恰好一致时 会弹出 严格设置
                        if (isUserTabStartPos)
                        {
                            rulerProxy.ChangeUserTabSpace(0, selectedUserTabsImage, 2, rulerCtrl.ViewModel.NormalTabSize);

                            isUserTabStartPos = false;
                        }
                        else if (0 < moveUserTabPos)
                        {
                            //更新当前制表位路径
                            rulerProxy.ChangeUserTabSpace((float)movePos, selectedUserTabsImage, 2, rulerCtrl.ViewModel.NormalTabSize);
                        }
                        else
                        {
                            //更新当前制表位路径
                            rulerProxy.ChangeUserTabSpace((float)originPos, selectedUserTabsImage, 2, rulerCtrl.ViewModel.NormalTabSize);
                        }
                    }
                    else
                    {
                        // Outside add mode, the other ChangeUserTabSpace overload is called with
                        // only the tab index. The dragged position is not passed.
                        rulerProxy.ChangeUserTabSpace(selectedUserTabsImage, 2, true, rulerCtrl.ViewModel.NormalTabSize);
                    }
                }

                UpdateUserTabList();

                // 重绘标尺
                rulerCtrl.UpdateUserTab();
                rulerCtrl.UpdateStandardTab();
            }

            // Drag state goes back to idle, with -1 meaning no tab is selected, so stray move or
            // insert events return early.
            originUserTabPos = 0;
            selectedUserTabsImage = -1;
            moveUserTabPos = 0;
            guidelinePosition = 0;
        }

        /// <summary>
        /// 移动制表位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_MoveUserTab(object sender, LanneliaChangeUserTabEventArgs e)
        {
            // Handles a user tab drag. The selected tab's Position in the ViewModel list is
            // updated directly, and nothing is sent to the proxy until InsertUserTab.
            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(true);
            }

            if (-1 == selectedUserTabsImage)
            {
                return;
            }

            if (false == rulerCtrl.ViewModel.IsAddUserTab)
            {
                // The second argument is true only when an existing tab is being moved rather than
                // a new one added.
                rulerCtrl.HideUserTab(selectedUserTabsImage, true);
            }
            else
            {
                rulerCtrl.HideUserTab(selectedUserTabsImage, false);
            }

            double position = SnapPosition(e.Position);
            // Measured from GetObjectStart, which gives the object's top edge whether or not the
            // ruler is flipped.
            moveUserTabPos = position - GetObjectStart() + rulerCtrl.ViewModel.ViewOffset;
            if (guidelinePosition != position)
            {
                // The guideline tracks the drag only while a new tab is being added.
                if (rulerCtrl.ViewModel.IsAddUserTab)
                {
                    // 标尺参考线
                    DrawTabSpaceGuideline(guidelinePosition);

                    // 绘画标尺参考线
                    DrawTabSpaceGuideline(position + rulerCtrl.ViewModel.ViewOffset);

                    guidelinePosition = position + rulerCtrl.ViewModel.ViewOffset;
                }
            }
            // The index is bounds-checked because UpdateUserTabList may have rebuilt the list with
            // fewer entries.
            if (rulerCtrl.ViewModel.UserTabs.Count > selectedUserTabsImage)
            {
                LanneliaUserTab move;

                // LanneliaUserTab is read, changed and stored back, which keeps working if it is a
                // value type, where changing the list element in place would not be possible.
                move = rulerCtrl.ViewModel.UserTabs[selectedUserTabsImage];

                move.Position = moveUserTabPos;

                rulerCtrl.ViewModel.UserTabs[selectedUserTabsImage] = move;

                rulerCtrl.UpdateModifyUserTab(selectedUserTabsImage);
            }
        }

        /// <summary>
        /// Pressing an existing tab marker selects it for dragging and records where it started.
        /// </summary>
        private void rulerCtrl_ClickUserTabImage(object sender, LanneliaChangeUserTabEventArgs e)
        {
            bool isRevert = rulerCtrl.ViewModel.IsRevertState;

            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(true);
            }

            // 已经打开的制表位路径修改
            selectedUserTabsImage = e.UserTabIndex;

            // 获取开始坐标
            originUserTabPos = e.Position;
            if (rulerCtrl.ViewModel.IsRevertState)
            {
                // When flipped, the start is measured from the other end. With ObjectSize 280 and
                // position 50, the start becomes 230.
                originUserTabPos = rulerCtrl.ViewModel.ObjectSize - originUserTabPos;
            }

            // 绘画标尺参考线
            double position = SnapPosition(e.Position);
            // Here e.Position is relative to the object, so the object start and view offset are
            // added to get a ruler coordinate for the guideline.
            double rulerPosition = position + rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset;
            if (isRevert)
            {
                rulerPosition = rulerCtrl.ViewModel.ObjectStart - position;
            }

            DrawTabSpaceGuideline(rulerPosition);
            guidelinePosition = rulerPosition;

            // This also sets ModifyUserTabType to the clicked tab's type.
            SetUserTabInactiveImage(e.UserTabType);

            //重绘标尺
            UpdateRenderData();
        }

        /// <summary>
        /// 制表位取消拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_CancelMoveUserTab(object sender, LanneliaChangeUserTabEventArgs e)
        {
            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(false);
            }

            // 标尺参考线
            DrawTabSpaceGuideline(guidelinePosition);

            // Rebuilding from the proxy discards the Position changed locally by
            // rulerCtrl_MoveUserTab, which returns the tab to its committed place.
            UpdateUserTabList();

            if (null != rulerCtrl)
            {
                rulerCtrl.UpdateUserTab();
                rulerCtrl.UpdateStandardTab();
            }

            originUserTabPos = 0;
            selectedUserTabsImage = -1;
            moveUserTabPos = 0;
            guidelinePosition = 0;
        }


        /// <summary>
        /// 自动制表位---拖拽开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_StartStandardTab(object sender, LanneliaChangeStandardTabEventArgs e)
        {
            // The minimum is converted at the current zoom: logical to device, then to
            // device-independent units.
            minStandardTapDeviceSize = CoordinateUtil
                .PixelToDip(LanneliaRenderConverter.LogicalToDevice((int)minStandartTapSize, LanneliaApp.Instance.AppUnit.Dpi, zoom), true);

            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(true);

                // A negative index means no default stop was hit. The handler returns after
                // setting the editing flag, and moveStandardIndex keeps its previous value.
                if (e.Index < 0)
                {
                    return;
                }

                moveStandardIndex = e.Index;

                // 计算相对于标尺的绝对坐标
                double position = SnapPosition(e.Position) + GetObjectStart() + rulerCtrl.ViewModel.ViewOffset;
                
                // 绘画标尺参考线
                DrawTabSpaceGuideline(position - rulerCtrl.ViewModel.ViewOffset);
                guidelinePosition = position - rulerCtrl.ViewModel.ViewOffset;

                // 记录绝对坐标
                originStandardTabPos = position;

                // 记录 标尺坐标
                rulerCtrl.ViewModel.TabStandardMovePos = rulerCtrl.ViewModel.NormalTabSize;
            }
        }

        /// <summary>
        /// 自动制表位--拖拽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_MoveStandardTab(object sender, LanneliaChangeStandardTabEventArgs e)
        {
            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(true);

                double position = SnapPosition(e.Position);
                // The drag distance is spread over the intervals before the dragged stop. If the
                // distance is 30 and moveStandardIndex is 3, each interval grows by 10, so a step
                // of 48 becomes 58.
                double movePosition = (position - originStandardTabPos) / moveStandardIndex;
                rulerCtrl.ViewModel.TabStandardMovePos = rulerCtrl.ViewModel.NormalTabSize + movePosition;

                // 判断最小的自动制表位大小，小于最小值会有问题
                if (minStandardTapDeviceSize > rulerCtrl.ViewModel.TabStandardMovePos)
                {
                    rulerCtrl.ViewModel.TabStandardMovePos = minStandardTapDeviceSize;
                }

                if (guidelinePosition != position)
                {
                    // 标尺参考线
                    DrawTabSpaceGuideline(guidelinePosition);

                    // 绘画标尺参考线
                    DrawTabSpaceGuideline(position + rulerCtrl.ViewModel.ViewOffset);

                    guidelinePosition = position + rulerCtrl.ViewModel.ViewOffset;
                }
            }

            // UpdateStandardMoveTab draws the preview step. The committed stops are redrawn only
            // by UpdateStandardTab.
            if (null != rulerCtrl)
            {
                // 重绘标尺
                rulerCtrl.UpdateStandardMoveTab();
            }
        }

        /// <summary>
        /// 自动制表位--拖拽完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_ChangeStandardTab(object sender, LanneliaChangeStandardTabEventArgs e)
        {
            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(false);

                // The same step calculation and clamp as during the move, so the committed value
                // matches the last preview.
                double position = SnapPosition(e.Position);
                double movePosition = (position - originStandardTabPos) / moveStandardIndex;
                rulerCtrl.ViewModel.TabStandardMovePos = rulerCtrl.ViewModel.NormalTabSize + movePosition;

                // 判断最小的自动制表位大小，小于最小值会有问题
                if (minStandardTapDeviceSize > rulerCtrl.ViewModel.TabStandardMovePos)
                {
                    rulerCtrl.ViewModel.TabStandardMovePos = minStandardTapDeviceSize;
                }

                // 标尺参考线
                DrawTabSpaceGuideline(guidelinePosition);
                
                // The step is converted back to logical units for the proxy: device-independent
                // units to whole pixels, then to logical units at the current DPI and zoom.
                int logicalStep = LanneliaRenderConverter.DeviceToLogical(
                    (int)CoordinateUtil.DipToPixel(rulerCtrl.ViewModel.TabStandardMovePos, false), LanneliaApp.Instance.AppUnit.Dpi, zoom);
                // 重设自动制表位
                rulerProxy.ChangeIndentSpaceStep(3, logicalStep);

            }

            guidelinePosition = 0;
            moveStandardIndex = 0;

            if (null != rulerCtrl)
            {
                // 重绘标尺
                rulerCtrl.UpdateStandardMoveTab();
            }
        }

        /// <summary>
        /// 自动制表位---拖拽取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rulerCtrl_CancelMoveStandardTab(object sender, LanneliaChangeStandardTabEventArgs e)
        {
            // Nothing is sent to the proxy. UpdateStandardTab redraws the committed default stops
            // in place of the preview.
            if (null != rulerProxy)
            {
                rulerProxy.SetTabEditing(false);
            }

            // 标尺参考线
            DrawTabSpaceGuideline(guidelinePosition);

            guidelinePosition = 0;
            moveStandardIndex = 0;

            if (null != rulerCtrl)
            {
                // 重绘标尺
                rulerCtrl.UpdateStandardTab();
            }
        }

        #endregion

        #region ILanneliaRuler 接口实现

        public int Type
        {
            get { return type; }
        }

        /// <summary>
        /// This is null after Dispose.
        /// </summary>
        public FrameworkElement View
        {
            get { return rulerCtrl; }
        }

        public void ChangedSkin()
        {
            if (null != rulerCtrl)
            {
                rulerCtrl.ChangedSkin();
            }
        }

        /// <summary>
        /// 刷新标尺信息
        /// </summary>
        /// <param name="zoom">缩放</param>
        /// <param name="start">页开始</param>
        /// <param name="end">页结束</param>
        /// <param name="zeroPoint">零位置</param>
        /// <param name="dimen">页宽</param>
        /// <param name="pageSize">页宽(逻辑单位)</param>
        public void UpdateRuler(int zoom, int start, int end, int zeroPoint, int dimen, double pageSize, int valueposi)
        {
            // Ignored until a control exists. Calls after Dispose return here.
            if (null == rulerCtrl)
            {
                return;
            }

            // Page size is converted at zoom 1.0, so it stays unscaled while the other positions
            // follow the zoom.
            rulerCtrl.ViewModel.PageSizeY = CoordinateUtil
                .PixelToDip(LanneliaRenderConverter.LogicalToDevice((int)pageSize, LanneliaApp.Instance.AppUnit.Dpi, 1.0), true);

            double oldZoom = this.zoom;
            // The zoom arrives as a percentage: 100 becomes 1.0 and 150 becomes 1.5. It is stored
            // before the conversions below, which read this.zoom.
            double zoomValue = zoom / 100.0;
            this.zoom = zoomValue;

            this.pageTop = start;
            this.pageBottom = end;
            this.zeroPosition = zeroPoint;

            UpdateRenderData();
            rulerCtrl.UpdateInner();

            // Tab positions are rebuilt after the zoom changes, because UpdateUserTabList converts
            // them with the stored zoom.
            UpdateUserTabList();
            rulerCtrl.UpdateUserTab();
            rulerCtrl.UpdateStandardTab();
        }

        /// <summary>
        /// Updates pageTop only when its converted value differs from the ViewModel's PageStart,
        /// then defers to the scroll-only overload.
        /// </summary>
        public void UpdateRulerPos(int scrollPos, int pageStart)
        {
            if (CoordinateUtil.PixelToDip(LanneliaRenderConverter.LogicalToDevice(pageStart, LanneliaApp.Instance.AppUnit.Dpi, zoom), true)
                != rulerCtrl.ViewModel.PageStart)
            {
                this.pageTop = pageStart;
            }
            this.UpdateRulerPos(scrollPos);
        }

        public void UpdateRulerPos(int scrollPos)
        {
            // ViewOffset comes from scrollPos through PixelToDip only, with no zoom scaling. The
            // ruler is re-rendered whether or not the offset changed.
            if (CoordinateUtil.PixelToDip(scrollPos, true) != rulerCtrl.ViewModel.ViewOffset)
            {
                this.viewOffset = scrollPos;
            }

            UpdateRenderData();
            rulerCtrl.UpdateInner();
        }

        /// <summary>
        /// Enters indent and tab editing for an object spanning top to bottom, in logical units.
        /// </summary>
        public void StartTabSpaceEdit(int style, int left, int top, int right, int bottom, int nTabCount, int nIndentCount, float nNormalTabSize)
        {
            // A style of -1 is used when there are no indents or the default tab size is 0.
            if (0 != nIndentCount && 0 != nNormalTabSize)
            {
                rulerCtrl.ViewModel.RulerStyle = (RulerStyle)style;
            }
            else
            {
                rulerCtrl.ViewModel.RulerStyle = (RulerStyle)(-1);
            }

            rulerCtrl.ViewModel.EditIndentSpace = true;
            rulerCtrl.ViewModel.IsShowUserTab = true;

            // The default tab size is raised to minStandartTapSize. For example, a value of 0
            // becomes 182880.
            if (nNormalTabSize < minStandartTapSize)
            {
                nNormalTabSize = (float)minStandartTapSize;
            }
            normalTabSize = (double)nNormalTabSize;

            objectTop = top;
            objectBottom = bottom;

            // UpdateRenderData sets IsShowUserTab again from the proxy's editable state and line
            // start, so that value decides whether tabs show.
            UpdateRenderData();

            UpdateUserTabList();
            rulerCtrl.UpdateInner();
            rulerCtrl.UpdateUserTab();
            rulerCtrl.UpdateStandardTab();
        }

        /// <summary>
        /// Returns early when not editing, so repeated calls are harmless.
        /// </summary>
        public void EndTabSpaceEdit()
        {
            if (false == rulerCtrl.ViewModel.EditIndentSpace)
            {
                return;
            }

            rulerCtrl.ViewModel.EditIndentSpace = false;
            rulerCtrl.ViewModel.IsShowUserTab = false;

            UpdateRenderData();
            rulerCtrl.UpdateInner();
        }

        /// <summary>
        /// Updates the object's span while editing is already active. The left and right edges are
        /// not used by this vertical ruler.
        /// </summary>
        public void UpdateTabEditSpace(int left, int top, int right, int bottom)
        {
            objectTop = top;
            objectBottom = bottom;

            UpdateRenderData();
            rulerCtrl.UpdateInner();
        }

        /// <summary>
        /// pos is in pixels. CursorPos is stored relative to the view offset, and the cursor is
        /// hidden while editing indents or when it lies outside the page.
        /// </summary>
        public void UpdateRulerCursor(int pos, bool isShow)
        {
            double position = CoordinateUtil.PixelToDip(pos, true);
            if (rulerCtrl.ViewModel.EditIndentSpace)
            {
                isShow = false;
            }
            else if (position < rulerCtrl.ViewModel.PageStart || position > rulerCtrl.ViewModel.PageEnd)
            {
                isShow = false;
            }

            rulerCtrl.ViewModel.CursorPos = position - rulerCtrl.ViewModel.ViewOffset;
            rulerCtrl.ViewModel.IsShowCursor = isShow;
        }

        /// <summary>
        /// Re-reads indent and tab data from the proxy and redraws the default stops. nUsedDepth
        /// does not affect the result.
        /// </summary>
        public void SetIndentSpaceStep(int nUsedDepth)
        {
            UpdateRenderData();

            if (null != rulerCtrl)
            {
                rulerCtrl.UpdateStandardTab();
            }
        }

        /// <summary>
        /// The tab count argument is not used. The count comes from the proxy.
        /// </summary>
        public void UpdateUserTabStop(int nTabCount)
        {
            UpdateUserTabList();
            rulerCtrl.UpdateUserTab();
            rulerCtrl.UpdateStandardTab();

        }

        /// <summary>
        /// The ViewModel list is cleared and refilled from the proxy in proxy order, converting
        /// each logical position to intervals and then to device units at the current zoom. Indexes
        /// held in selectedUserTabsImage refer to this order.
        /// </summary>
        public void UpdateUserTabList()
        {
            int tabCount = rulerProxy.GetTabCount();
            
            rulerCtrl.ViewModel.UserTabs.Clear();
            for (int i = 0; i < tabCount; i++)
            {

                UserTabType userType = (UserTabType)rulerProxy.GetUserTabType(i);
                double pos = LanneliaRulerUtil.IntervalToDevice(LanneliaRulerUtil.LogicalToInterval(rulerProxy.GetUserTabPos(i)), zoom, false);

                // 添加
                rulerCtrl.ViewModel.AddUserTab(userType, pos);

            }
        }

        /// <summary>
        /// Delegates to the control and returns its result.
        /// </summary>
        public bool CancelEditing()
        {
            return rulerCtrl.CancelEditing();
        }

        /// <summary>
        /// Only sets the flag. Flipped positions take effect at the next UpdateRenderData.
        /// </summary>
        public void UpdateRevertState(bool isRevert)
        {
            rulerCtrl.ViewModel.IsRevertState = isRevert;
        }
        
        #endregion

        #region 私有函数

        /// <summary>
        /// Subscribes all thirteen control events. It is called once, from the constructor.
        /// </summary>
        private void RegisterEvent()
        {
            if (null != rulerCtrl)
            {
                rulerCtrl.StartMoveIndent += new LanneliaVerticalRulerCtrl.ChangeIndentHandler(rulerCtrl_StartMoveIndent);

                rulerCtrl.ChangeIndent += new LanneliaVerticalRulerCtrl.ChangeIndentHandler(rulerCtrl_ChangeIndent);

                rulerCtrl.MouseMoveIndent += new LanneliaVerticalRulerCtrl.ChangeIndentHandler(rulerCtrl_MouseMoveIndent);

                rulerCtrl.CancelMoveIndent += new LanneliaVerticalRulerCtrl.ChangeIndentHandler(rulerCtrl_CancelMoveIndent);

                rulerCtrl.InsertUserTab += new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_InsertUserTab);

                rulerCtrl.ClickUserTab += new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_ClickUserTab);

                rulerCtrl.MoveUserTab += new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_MoveUserTab);

                rulerCtrl.ClickUserTabImage += new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_ClickUserTabImage);

                rulerCtrl.CancelMoveUserTab += new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_CancelMoveUserTab);

                rulerCtrl.StartStandardTab += new LanneliaVerticalRulerCtrl.ChangeStandartTabHandler(rulerCtrl_StartStandardTab);

                rulerCtrl.ChangeStandardTab += new LanneliaVerticalRulerCtrl.ChangeStandartTabHandler(rulerCtrl_ChangeStandardTab);

                rulerCtrl.MoveStandardTab += new LanneliaVerticalRulerCtrl.ChangeStandartTabHandler(rulerCtrl_MoveStandardTab);

                rulerCtrl.CancelMoveStandardTab += new LanneliaVerticalRulerCtrl.ChangeStandartTabHandler(rulerCtrl_CancelMoveStandardTab);
            }
        }

        /// <summary>
        /// Removing a freshly created delegate works because C# delegate equality compares the
        /// target and the method.
        /// </summary>
        private void UnregisterEvent()
        {
            if (null != rulerCtrl)
            {
                rulerCtrl.StartMoveIndent -= new LanneliaVerticalRulerCtrl.ChangeIndentHandler(rulerCtrl_StartMoveIndent);

                rulerCtrl.ChangeIndent -= new LanneliaVerticalRulerCtrl.ChangeIndentHandler(rulerCtrl_ChangeIndent);

                rulerCtrl.MouseMoveIndent -= new LanneliaVerticalRulerCtrl.ChangeIndentHandler(rulerCtrl_MouseMoveIndent);

                rulerCtrl.CancelMoveIndent -= new LanneliaVerticalRulerCtrl.ChangeIndentHandler(rulerCtrl_CancelMoveIndent);

                rulerCtrl.InsertUserTab -= new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_InsertUserTab);

                rulerCtrl.ClickUserTab -= new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_ClickUserTab);

                rulerCtrl.MoveUserTab -= new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_MoveUserTab);

                rulerCtrl.ClickUserTabImage -= new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_ClickUserTabImage);

                rulerCtrl.CancelMoveUserTab -= new LanneliaVerticalRulerCtrl.ChangeUserTabHandler(rulerCtrl_CancelMoveUserTab);

                rulerCtrl.StartStandardTab -= new LanneliaVerticalRulerCtrl.ChangeStandartTabHandler(rulerCtrl_StartStandardTab);

                rulerCtrl.ChangeStandardTab -= new LanneliaVerticalRulerCtrl.ChangeStandartTabHandler(rulerCtrl_ChangeStandardTab);

                rulerCtrl.MoveStandardTab -= new LanneliaVerticalRulerCtrl.ChangeStandartTabHandler(rulerCtrl_MoveStandardTab);

                rulerCtrl.CancelMoveStandardTab -= new LanneliaVerticalRulerCtrl.ChangeStandartTabHandler(rulerCtrl_CancelMoveStandardTab);
            }
        }

        /// <summary>
        /// 更新标尺Model
        /// </summary>
        private void UpdateRenderData()
        {

            // Takes the count from the current list, so UpdateUserTabList should run first for the
            // count to be current.
            rulerCtrl.ViewModel.UserTabCount = rulerCtrl.ViewModel.UserTabs.Count;

            // 转换到设备单位
            int objectTopY = (int)CoordinateUtil
                .PixelToDip(LanneliaRenderConverter.LogicalToDevice(objectTop, LanneliaApp.Instance.AppUnit.Dpi, zoom), true);
            int objectBottomY = (int)CoordinateUtil
                .PixelToDip(LanneliaRenderConverter.LogicalToDevice(objectBottom, LanneliaApp.Instance.AppUnit.Dpi, zoom), true);

            int pageTopY = (int)CoordinateUtil
                .PixelToDip(LanneliaRenderConverter.LogicalToDevice(pageTop, LanneliaApp.Instance.AppUnit.Dpi, zoom), true);
            int pageBottomY = (int)CoordinateUtil
                .PixelToDip(LanneliaRenderConverter.LogicalToDevice(pageBottom, LanneliaApp.Instance.AppUnit.Dpi, zoom), true);

            int zeroPositionY = (int)CoordinateUtil
                .PixelToDip(LanneliaRenderConverter.LogicalToDevice(zeroPosition, LanneliaApp.Instance.AppUnit.Dpi, zoom), true);

            // The scroll offset is already in pixels, so only the DIP conversion applies.
            int viewOffsetY = (int)CoordinateUtil.PixelToDip(viewOffset, true);
            int normalTabSizeY = (int)CoordinateUtil
                .PixelToDip(LanneliaRenderConverter.LogicalToDevice((int)normalTabSize, LanneliaApp.Instance.AppUnit.Dpi, zoom), true);

            rulerCtrl.ViewModel.ViewOffset = viewOffsetY;

            // 页面开始坐标
            if (0 < viewOffsetY)
            {
                // With zeroPositionY 150 and pageTopY 100, a positive offset gives 50. An offset
                // of 0 also gives 50, while an offset of -10 gives 60.
                rulerCtrl.ViewModel.ZeroPosition = (zeroPositionY - pageTopY);
            }
            else
            {
                rulerCtrl.ViewModel.ZeroPosition = (zeroPositionY - pageTopY - viewOffsetY);
            }
            rulerCtrl.ViewModel.PageStart = pageTopY;
            rulerCtrl.ViewModel.PageEnd = pageBottomY;
            rulerCtrl.ViewModel.PageSize = (pageBottomY - pageTopY);
            rulerCtrl.ViewModel.ObjectSize = (objectBottomY - objectTopY);
            // When flipped, ObjectStart and ObjectEnd swap ends. With pageTopY 100, objectTopY 20
            // and objectBottomY 300, the unflipped values are start 120 and end 400, and the
            // flipped values are start 400 and end 120.
            if (rulerCtrl.ViewModel.IsRevertState)
            { 
                // 翻转
                rulerCtrl.ViewModel.IsVerticalTextBox = true;

                rulerCtrl.ViewModel.ObjectZeroPosition = (objectBottomY);
                rulerCtrl.ViewModel.ObjectStart = (pageTopY + objectBottomY);
                rulerCtrl.ViewModel.ObjectEnd = (pageTopY + objectTopY);
            }
            else
            {
                // 未翻转
                rulerCtrl.ViewModel.IsVerticalTextBox = false;
                rulerCtrl.ViewModel.ObjectZeroPosition = (objectTopY);
                rulerCtrl.ViewModel.ObjectStart = (pageTopY + objectTopY); // 实际对象在屏幕上的开始坐标
                rulerCtrl.ViewModel.ObjectEnd = ( pageTopY + objectBottomY);
            }


            rulerCtrl.ViewModel.NormalTabSize = normalTabSizeY;

            bool isEditable = false;
            // Indent markers and user tabs show only while editing, when the proxy reports the
            // object as editable and returns a line start.
            if (rulerCtrl.ViewModel.EditIndentSpace && rulerProxy.IsEditable())
            {
                LanneliaRulerLineStartPos lineStartPos = rulerProxy.GetLineStartPos();
                if (null != lineStartPos)
                {
                    isEditable = true;
                    int spaceStepLogicalUnit = LanneliaRulerUtil.IntervalToLogical(lineStartPos.FirstLine, false);
                    int tabStepLogicalUnit = LanneliaRulerUtil.IntervalToLogical(lineStartPos.OtherLine, false);

                    // The first-line and other-line offsets are measured from the object start on
                    // screen. They are subtracted when flipped and added otherwise, and are
                    // converted to device units without the DIP step.
                    double rulerStart = (rulerCtrl.ViewModel.ObjectStart - viewOffsetY);

                    if (rulerCtrl.ViewModel.IsRevertState)
                    {
                        rulerCtrl.ViewModel.SpaceIndentPos = rulerStart - LanneliaRenderConverter.LogicalToDevice(spaceStepLogicalUnit, LanneliaApp.Instance.AppUnit.Dpi, zoom);
                        rulerCtrl.ViewModel.TabIndentPos = rulerStart - LanneliaRenderConverter.LogicalToDevice(tabStepLogicalUnit, LanneliaApp.Instance.AppUnit.Dpi, zoom);
                    }
                    else
                    {
                        rulerCtrl.ViewModel.SpaceIndentPos = rulerStart + LanneliaRenderConverter.LogicalToDevice(spaceStepLogicalUnit, LanneliaApp.Instance.AppUnit.Dpi, zoom);
                        rulerCtrl.ViewModel.TabIndentPos = rulerStart + LanneliaRenderConverter.LogicalToDevice(tabStepLogicalUnit, LanneliaApp.Instance.AppUnit.Dpi, zoom);
                    }

                    // 计算相对标尺(LanneliaUserTab)
                    rulerCtrl.ViewModel.UserTabPos = originUserTabPos;
                }
            }

            // Any case that does not reach the block above hides both indents and user tabs.
            rulerCtrl.ViewModel.IsShowIndent = isEditable;
            rulerCtrl.ViewModel.IsShowUserTab = isEditable;
        }

        /// <summary>
        /// 设置标尺参考线
        /// </summary>
        /// <param name="newTabSpace">标尺坐标</param>
        private void DrawTabSpaceGuideline(double newTabSpace)
        {
            // Skipped when there is no proxy. Both the absolute position and its distance from the
            // object's top edge are passed in pixels.
            if (null != rulerProxy)
            {
                // As in GetObjectStart, this is always the object's top edge, because
                // UpdateRenderData already swapped ObjectStart and ObjectEnd when flipped.
                double rulerStart = rulerCtrl.ViewModel.ObjectStart;
                if (rulerCtrl.ViewModel.IsRevertState)
                {
                    rulerStart = rulerCtrl.ViewModel.ObjectEnd;
                }
                // With newTabSpace 200 and an object start of 120, the distance is 80.
                double diffPosition = newTabSpace - rulerStart;

                rulerProxy.DrawTabSpaceGuide(
                    (float)CoordinateUtil.DipToPixel(newTabSpace, false), (float)CoordinateUtil.DipToPixel(diffPosition, false));
            }
        }

        /// <summary>
        /// Rounds a device position to the nearest whole ruler interval unless Ctrl is held, in
        /// which case the position is returned unchanged.
        /// </summary>
        private double SnapPosition(double position)
        {
            // 如果不是按下了ctrl键
            if (!(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                // The size of one interval is found in logical units, and the position is
                // truncated to an int and converted to logical units.
                int standardUnit = LanneliaRulerUtil.IntervalToLogical(1, false);
                int logicalcoord = LanneliaRenderConverter.DeviceToLogical((int)position, LanneliaApp.Instance.AppUnit.Dpi, zoom);

                // Ties round down. If one interval were 100 logical units, 250 would stay at 2
                // intervals and 251 would become 3. For negative values the remainder is negative,
                // so they are only truncated toward zero.
                int interval = logicalcoord / standardUnit;
                if ((logicalcoord % standardUnit) > (standardUnit / 2.0))
                {
                    interval += 1;
                }

                return LanneliaRulerUtil.IntervalToDevice(interval, zoom, true);
            }

            return position;
        }

        /// <summary>
        /// 根据位置设置栏首缩进
        /// </summary>
        /// <param name="position">标尺坐标</param>
        private void SetIndentPosition(IndentType type, double position)
        {
            // Converts the dropped marker position to a distance from the object start in
            // intervals and sends it to the proxy. When flipped, the distance is counted in the
            // other direction.
            if (rulerCtrl.ViewModel.IsRevertState)
            {
                //当前鼠标在标尺上的绝对位置
                double diffPosition = rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset - position;

                //当前鼠标偏移页面的绝对位置
                double absPosition = LanneliaRulerUtil.DeviceToInterval(diffPosition, zoom, true);
                switch (type)
                {
                    // First-line and other-line indents receive the absolute distance from the
                    // object start.
                    case IndentType.Space:
                    case IndentType.Tab:
                        rulerProxy.SetGridPoint((int)type, (float)absPosition);
                        break;
                    // Moving both indents together sends the change relative to the current tab
                    // indent, not an absolute distance. This case is the same in both branches.
                    case IndentType.All:
                        {

                            double movePos = LanneliaRulerUtil.DeviceToInterval(GetDiffPosition(type, position), zoom, true);
                            rulerProxy.SetGridPoint((int)type, (float)movePos);
                            break;
                        }
                }

            }
            else
            {
                double diffPosition = position - rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset;
                double absPosition = LanneliaRulerUtil.DeviceToInterval(diffPosition, zoom, true);

                switch (type)
                {
                    case IndentType.Space:
                    case IndentType.Tab:
                        rulerProxy.SetGridPoint((int)type, (float)absPosition);
                        break;
                    case IndentType.All:
                        {

                            double movePos = LanneliaRulerUtil.DeviceToInterval(GetDiffPosition(type, position), zoom, true);
                            rulerProxy.SetGridPoint((int)type, (float)movePos);
                            break;
                        }
                }
            }

        }

        /// <summary>
        /// 获取相对原来的坐标变化
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private double GetDiffPosition(IndentType type, double position)
        {
            switch (type)
            {
                case IndentType.Space:
                    {
                        // Measured against the committed marker positions that UpdateRenderData
                        // computes.
                        return (position - rulerCtrl.ViewModel.SpaceIndentPos);
                    }
                case IndentType.Tab:
                    {
                        return (position - rulerCtrl.ViewModel.TabIndentPos);
                    }
                // Moving both indents is measured from the tab indent marker, the same as a tab
                // indent alone.
                case IndentType.All:
                    {
                        return (position - rulerCtrl.ViewModel.TabIndentPos);
                    }
            }

            // Returned for any other indent type.
            return 0;
        }

        /// <summary>
        /// 设置缩进移动的标尺坐标
        /// </summary>
        /// <param name="type">缩进类型</param>
        /// <param name="position">标尺坐标</param>
        private void SetIndentMovePosition(IndentType type, double position)
        {
            switch (type)
            {
                case IndentType.Space:
                    {
                        rulerCtrl.ViewModel.SpaceIndentMovePos = position;
                        break;
                    }
                case IndentType.Tab:
                    {
                        // 栏中缩进
                        rulerCtrl.ViewModel.TabIndentMovePos = position;
                        break;
                    }
                // Moving both indents drags the tab marker and shifts the first-line marker by the
                // same amount. With TabIndentPos 150, SpaceIndentPos 130 and a position of 170,
                // the first-line marker moves to 150 and the tab marker to 170.
                case IndentType.All:
                    {
                        //栏中缩进，相同于栏首缩进的偏移量
                        double diffPosition = position - rulerCtrl.ViewModel.TabIndentPos;
                        rulerCtrl.ViewModel.SpaceIndentMovePos = rulerCtrl.ViewModel.SpaceIndentPos + diffPosition;

                        rulerCtrl.ViewModel.TabIndentMovePos = position;
                        break;
                    }
            }
        }

        /// <summary>
        /// Picks the inactive image for Left, Right, Center or Decimal tabs. Any other type keeps
        /// the current image but is still stored as ModifyUserTabType.
        /// </summary>
        private void SetUserTabInactiveImage(UserTabType userType)
        {
            switch (userType)
            {
                case UserTabType.Left:
                    {
                        rulerCtrl.ViewModel.UserTabInactiveImage = rulerCtrl.ViewModel.LeftUserTabInactiveImage;
                        break;
                    }
                case UserTabType.Right:
                    {
                        rulerCtrl.ViewModel.UserTabInactiveImage = rulerCtrl.ViewModel.RightUserTabInactiveImage;
                        break;
                    }
                case UserTabType.Center:
                    {
                        rulerCtrl.ViewModel.UserTabInactiveImage = rulerCtrl.ViewModel.CenterUserTabInactiveImage;
                        break;
                    }
                case UserTabType.Decimal:
                    {
                        rulerCtrl.ViewModel.UserTabInactiveImage = rulerCtrl.ViewModel.DecimalUserTabInactiveImage;
                        break;
                    }
            }

            rulerCtrl.ViewModel.ModifyUserTabType = userType;
        }

        /// <summary>
        /// 获取对象开始位置
        /// </summary>
        /// <returns></returns>
        private double GetObjectStart()
        {
            // This always yields pageTopY plus objectTopY from the last UpdateRenderData, because
            // flipping had already swapped ObjectStart and ObjectEnd.
            double rulerStart = rulerCtrl.ViewModel.ObjectStart;
            if (rulerCtrl.ViewModel.IsRevertState)
            {
                rulerStart = rulerCtrl.ViewModel.ObjectEnd;
            }

            return rulerStart;
        }

        /// <summary>
        /// 获取对象结束位置
        /// </summary>
        /// <returns></returns>
        private double GetObjectEnd()
        {
            // Mirrors GetObjectStart and always yields pageTopY plus objectBottomY.
            double rulerEnd = rulerCtrl.ViewModel.ObjectEnd;
            if (rulerCtrl.ViewModel.IsRevertState)
            {
                rulerEnd = rulerCtrl.ViewModel.ObjectStart;
            }

            return rulerEnd;
        }
        #endregion
    }
}
