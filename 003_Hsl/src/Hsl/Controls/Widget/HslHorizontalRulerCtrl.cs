/*
 * A horizontal ruler control that turns mouse drags on its template parts into indent, user-tab
 * and standard-tab editing events. OnApplyTemplate finds the named parts and hooks their press
 * handlers. Each press handler stores a start position in the view model, sets one of three modify
 * modes, and captures the mouse. The control's own MouseMove clamps the pointer X between
 * GetMinPosition and GetMaxPosition, writes the move position to the view model and raises a move
 * event. MouseUp raises the final change event, resets the mode and releases capture, and
 * CancelEditing clears any active mode instead. The view model's mode fields are the shared state:
 * they choose which branches run and which bounds apply.
 */
using Lannelia.Controls.ViewModel;
using Lannelia.Controls.Widget;
#region Namespaces

using System;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using Hsl.Controls.ViewModel;
using Hsl.Controls.Util;
using Talretec.Controls;
using System.Windows.Input;
using Talretec.Controls.Native;

#endregion

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// 水平标尺控件
    /// </summary>
    public class HslHorizontalRulerCtrl : ContentControl, IDisposable
    {
        #region 内部变量

        /// <summary>
        /// Template parts found by name in OnApplyTemplate. Each stays null until then, or if the
        /// template lacks that part, so the public update methods return early when their part is
        /// null.
        /// </summary>
        private HslRulerInner innerRuler;
        private Rectangle objectRectangle;
        private ImageImpl spaceIndentImage;
        private ImageImpl tabIndentImage;
        private ImageImpl allIndentImage;
        private LanneliaUserTabCanvas userTabCanvas;
        private LanneliaRulerStandardTabCanvas standardTabCanvas;
        /// <summary>
        /// Backing store for ViewModel, with a null default. The instance constructor replaces that
        /// default with a fresh view model.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty
            = DependencyProperty.Register("ViewModel",
                                       typeof(LanneliaRulerViewModel),
                                       typeof(HslHorizontalRulerCtrl), new PropertyMetadata(null));
        #endregion

        #region 公共属性

        /// <summary>
        /// Holds the drag state: the three modify modes, the current and in-drag marker positions,
        /// and the object range with its view offset. The handlers below read and write this state.
        /// </summary>
        public LanneliaRulerViewModel ViewModel
        {
            get { return (LanneliaRulerViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }
        #endregion
        #region 事件处理函数

        /// <summary>
        /// 开始移动缩进事件
        /// </summary>
        public event ChangeIndentHandler StartMoveIndent;

        /// <summary>
        /// 移动缩进事件
        /// </summary>
        public event ChangeIndentHandler MouseMoveIndent;

        /// <summary>
        /// 结束移动缩进事件
        /// </summary>
        public event ChangeIndentHandler ChangeIndent;

        /// <summary>
        /// 取消移动缩进
        /// </summary>
        public event ChangeIndentHandler CancelMoveIndent;

        /// <summary>
        /// Raised when the object rectangle is pressed. A subscriber must set Handled to true to
        /// let the press capture the mouse; if it leaves Handled false, the press is consumed
        /// without starting a drag.
        /// </summary>
        public event ChangeUserTabHandler ClickUserTab;

        /// <summary>
        /// Raised on mouse up while a user-tab mode is active, with the raw pointer X and the last
        /// recorded tab index.
        /// </summary>
        public event ChangeUserTabHandler InsertUserTab;

        /// <summary>
        /// Raised on each mouse move during a user-tab drag. Position is set only while the pointer
        /// is inside the widened object rectangle.
        /// </summary>
        public event ChangeUserTabHandler MoveUserTab;

        /// <summary>
        /// Raised by CancelEditing with a null argument, so subscribers must not read from e.
        /// </summary>
        public event ChangeUserTabHandler CancelMoveUserTab;

        /// <summary>
        /// Forwarded from the user-tab canvas when one of its tab images is clicked.
        /// </summary>
        public event ChangeUserTabHandler ClickUserTabImage;

        /// <summary>
        /// 开始标准制表位事件
        /// </summary>
        public event ChangeStandartTabHandler StartStandardTab;

        /// <summary>
        /// 结束标准制表位事件
        /// </summary>
        public event ChangeStandartTabHandler ChangeStandardTab;

        /// <summary>
        /// 移动标准制表位事件
        /// </summary>
        public event ChangeStandartTabHandler MoveStandardTab;

        /// <summary>
        /// 取消标准制标位事件
        /// </summary>
        public event ChangeStandartTabHandler CancelMoveStandardTab;
        #endregion
        #region 构造器/析构器

        /// <summary>
        /// Points the default style key at this type, so the theme style that supplies the PART_
        /// and Part_ template elements is applied.
        /// </summary>
        static HslHorizontalRulerCtrl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslHorizontalRulerCtrl), new FrameworkPropertyMetadata(typeof(HslHorizontalRulerCtrl)));
        }
        #endregion

        #region 公共函数

        /// <summary>
        /// Gives each instance its own view model built from the shared control engine. Because of
        /// this, ViewModel is never null unless a caller sets it to null.
        /// </summary>
        public HslHorizontalRulerCtrl()
        {
            this.ViewModel = new Lannelia.Controls.ViewModel.LanneliaRulerViewModel(LanneliaControlEngineSite.Instance.Engine, false);
        }

        /// <summary>
        /// Public dispose path. No finalizer is present, so cleanup always runs with disposing set
        /// to true.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Makes repeated Dispose calls do nothing after the first.
        /// </summary>
        private bool disposed = false;
        #endregion

        #region 类生命周期函数

        /// <summary>
        /// 当模板被应用时执行
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Lets the base class finish applying the template before the named parts are looked
            // up in the visual tree.
            base.OnApplyTemplate();
            // The inner ruler gets no event handlers. It is only rendered through UpdateInner and
            // disposed in Dispose.
            innerRuler = this.GetDescendantByName("PART_Inner") as HslRulerInner;
            // 注册对象矩形框消息
            objectRectangle = this.GetDescendantByName("PART_Object") as Rectangle;
            if (objectRectangle != null)
            {
                objectRectangle.MouseLeftButtonDown += objectRectangle_MouseLeftButtonDown;
                objectRectangle.MouseLeftButtonUp += objectRectangle_MouseLeftButtonUp;
            }
            //  注册空格缩进控件消息  
            spaceIndentImage = this.GetDescendantByName("Part_SpaceIndentImage") as ImageImpl;
            if (spaceIndentImage != null)
            {
                spaceIndentImage.MouseLeftButtonDown += spaceIndentImage_MouseLeftButtonDown;
            }
            // 注册制表符位置移动控件函数
            tabIndentImage = this.GetDescendantByName("Part_TabIndentImage") as ImageImpl;
            if (tabIndentImage != null)
            {
                tabIndentImage.MouseLeftButtonDown += tabIndentImage_MouseLeftButtonDown;
            }
            // 注册首行缩进和悬挂缩进移动控件函数
            allIndentImage = this.GetDescendantByName("Part_AllIndentImage") as ImageImpl;
            if (allIndentImage != null)
            {
                allIndentImage.MouseLeftButtonDown += allIndentImage_MouseLeftButtonDown;
            }
            // 注册编辑用户制表符事件
            userTabCanvas = this.GetDescendantByName("PART_UserTab") as LanneliaUserTabCanvas;
            if (userTabCanvas != null)
            {
                userTabCanvas.ClickUserTabImage += userTabCanvas_ClickUserTabImage;
            }
            // 编辑标准制表符控件
            standardTabCanvas = this.GetDescendantByName("PART_StarndardTab") as LanneliaRulerStandardTabCanvas;
            if (standardTabCanvas != null)
            {
                standardTabCanvas.StartStandardTab += standardTabCanvas_StartStandardTab;
            }
            // 注册鼠标事件函数
            this.PreviewMouseWheel += HslHorizontalRulerCtrl_PreviewMouseWheel;
            this.MouseMove += HslHorizontalRulerCtrl_MouseMove;
            this.MouseUp += HslHorizontalRulerCtrl_MouseUp;
        }


        #endregion

        #region 事件触发函数

        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HslHorizontalRulerCtrl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the preview wheel event handled stops wheel input on the ruler from reaching
            // child elements or the bubbling MouseWheel event.
            e.Handled = true;
        }


        /// <summary>
        /// 框体左键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void objectRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // User tabs can only be added in the horizontal ruler style. In any other style the
            // press is left unhandled and routes on.
            if (this.ViewModel.RulerStyle != RulerStyle.RulerStyleHorz)
            {
                return;
            }
            // Caps user tabs at 20. At 20 or more the press is ignored and left unhandled.
            if (this.ViewModel.UserTabCount >= 20)
            {
                return;
            }
            // With no subscriber the press goes straight to capture. With a subscriber, Handled
            // acts as approval: if it stays false, the press is swallowed without capture.
            if (ClickUserTab != null)
            {
                // The X is taken relative to the whole control, not the rectangle, which matches
                // the coordinates MouseMove and MouseUp use.
                Point p = e.GetPosition(this);
                LanneliaChangeUserTabEventArgs arg = new LanneliaChangeUserTabEventArgs()
                {
                    Position = p.X
                };
                ClickUserTab(this, arg);
                if (!arg.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }
            this.CaptureMouse();
            e.Handled = true;
        }
        /// <summary>
        /// 框体左键抬起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void objectRectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releases capture and handles the up event on the rectangle, so the control-level
            // MouseUp does not see it as routed from the rectangle.
            this.ReleaseMouseCapture();
            e.Handled = true;
        }

        /// <summary>
        /// 编辑制表符图标
        /// </summary>
        private int editUserTabIndex = -1;

        private void userTabCanvas_ClickUserTabImage(object sender, LanneliaChangeUserTabEventArgs e)
        {
            // Capture is taken even when nobody subscribes to ClickUserTabImage, so the following
            // MouseUp still reaches this control.
            this.CaptureMouse();
            if (ClickUserTabImage != null)
            {
                editUserTabIndex = e.UserTabIndex;
                ClickUserTabImage(this, e);
            }
        }

        /// <summary>
        /// 开始修改标准制表符索引
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void standardTabCanvas_StartStandardTab(object sender, LanneliaChangeStandardTabEventArgs e)
        {
            // The control captures the mouse first and then enters standard-tab mode. From then on
            // MouseMove clamps to the object range and writes TabStandardMovePos, and MouseUp
            // commits it.
            this.CaptureMouse();
            this.ViewModel.ModifyStandardTabType = StandardTabType.Standard;
            if (StartStandardTab != null)
            {
                StartStandardTab(this, e);
            }
        }
        /// <summary>
        /// 空格移动开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spaceIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Seeds the in-drag position with the current marker position, so the start event and
            // any later commit hold a valid value even if the mouse never moves.
            this.ViewModel.SpaceIndentMovePos = this.ViewModel.SpaceIndentPos;
            if (StartMoveIndent != null)
            {
                var args = new LanneliaChangeIndentEventArgs()
                {
                    IndentType = IndentType.Space,
                    Position = this.ViewModel.SpaceIndentMovePos
                };
                StartMoveIndent(this, args);
                // Same approval rule as ClickUserTab: an unapproved start is consumed and no
                // indent mode is set, so MouseMove and MouseUp ignore the drag.
                if (!args.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }
            // The mode is set only after approval, and MouseMove and MouseUp act on indents only
            // while this mode is not None.
            this.ViewModel.ModifyIndentType = IndentType.Space;
            this.CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// 制表符移动开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same flow as the space indent press, but it seeds and later moves TabIndentMovePos.
            this.ViewModel.TabIndentMovePos = this.ViewModel.TabIndentPos;
            if (StartMoveIndent != null)
            {
                var args = new LanneliaChangeIndentEventArgs()
                {
                    IndentType = IndentType.Tab,
                    Position = this.ViewModel.TabIndentMovePos
                };
                StartMoveIndent(this, args);
                if (!args.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }
            this.ViewModel.ModifyIndentType = IndentType.Tab;
            this.CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// 全部缩进移动开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void allIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Seeds both in-drag positions, but the start event and every later move report only
            // the tab position. MouseMove updates TabIndentMovePos alone in All mode.
            this.ViewModel.SpaceIndentMovePos = this.ViewModel.SpaceIndentPos;
            this.ViewModel.TabIndentMovePos = this.ViewModel.TabIndentPos;
            if (StartMoveIndent != null)
            {
                var args = new LanneliaChangeIndentEventArgs()
                {
                    IndentType = IndentType.All,
                    Position = this.ViewModel.TabIndentMovePos
                };
                StartMoveIndent(this, args);
                if (!args.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }
            this.ViewModel.ModifyIndentType = IndentType.All;
            this.CaptureMouse();
            e.Handled = true;
        }
        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HslHorizontalRulerCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            // 缩进处理
            if (this.ViewModel.ModifyIndentType != IndentType.None)
            {
                // Bounds depend on the active mode. In All mode they are set so the two markers
                // move as a pair.
                Point p = e.GetPosition(this);
                double x = p.X;
                double min = GetMinPosition();
                double max = GetMaxPosition();
                // Below the minimum the move is dropped entirely: no position update, no event,
                // and the event is not marked handled. Above the maximum the position is clamped.
                // Example with min 70 and max 570: X 50 leaves the last position unchanged, and X
                // 600 becomes 570.
                if (x < min)
                {
                    return;
                }
                else if (x > max)
                {
                    x = max;
                }
                // Space writes the space position. Tab and All both write the tab position. Any
                // other value leaves without raising a move event.
                switch (this.ViewModel.ModifyIndentType)
                {
                    case IndentType.Space:
                        this.ViewModel.SpaceIndentMovePos = x;
                        break;
                    case IndentType.Tab:
                        this.ViewModel.TabIndentMovePos = x;
                        break;
                    case IndentType.All:
                        this.ViewModel.TabIndentMovePos = x;
                        break;
                    default:
                        return;
                }
                if (MouseMoveIndent != null)
                {
                    LanneliaChangeIndentEventArgs arg = new LanneliaChangeIndentEventArgs()
                    {
                        IndentType = this.ViewModel.ModifyIndentType,
                        Position = x
                    };
                    MouseMoveIndent(this, arg);
                }
                e.Handled = true;
            }
            // 制表符处理
            if (this.ViewModel.ModifyUserTabType != UserTabType.None && MoveUserTab != null)
            {
                Point p = e.GetPosition(this);
                double x = p.X;
                double min = GetMinPosition();
                double max = GetMaxPosition();
                // Unlike indent drags, user-tab drags clamp on both sides. Example with min 70 and
                // max 570: X 50 becomes 70.
                if (x < min)
                {
                    x = min;
                } else if (x > max)
                {
                    x = max;
                }
                // 获取边框所在的屏幕坐标
                Point screen = CoordinateUtil.PixelPointToDipPoint(this.objectRectangle.PointToScreen(new Point(0, 0)));
                Rect screenRect = new Rect(screen, this.objectRectangle.RenderSize);
                // Widens the hit area by 30 above and 30 below. Example: a rectangle at screen Y
                // 100 with height 14 gives an area from Y 70 to Y 144, so a drag slightly off the
                // ruler still counts.
                screenRect.Y -= 30;
                screenRect.Height += 60;
                // The width comes from the view model's object span rather than the rectangle's
                // rendered width.
                screenRect.Width = this.ViewModel.ObjectEnd - this.ViewModel.ObjectStart;
                // The pointer is converted to screen coordinates the same way, so the Contains
                // test compares like with like.
                Point point = CoordinateUtil.PixelPointToDipPoint(this.PointToScreen(p));
                if (MoveUserTab != null)
                {
                    LanneliaChangeUserTabEventArgs arg = new LanneliaChangeUserTabEventArgs();
                    // Inside the area, the clamped X is reported and IsAddUserTab is set true.
                    // Outside it, Position keeps the argument's default and IsAddUserTab is set
                    // false.
                    if (screenRect.Contains(point))
                    {
                        arg.Position = x;
                        this.ViewModel.IsAddUserTab = true;
                    } else
                    {
                        this.ViewModel.IsAddUserTab = false;
                    }
                    MoveUserTab(this, arg);
                }
                e.Handled = true;
            }
            // 标准制表符处理
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                Point p = e.GetPosition(this);
                double x = p.X;
                double min = GetMinPosition();
                double max = GetMaxPosition();
                if (x < min)
                {
                    x = min;
                } else if (x > max)
                {
                    x = max;
                }
                // Standard tabs clamp on both sides, then record the clamped X as the in-drag
                // position before raising MoveStandardTab.
                this.ViewModel.TabStandardMovePos = x;
                if (MoveStandardTab != null)
                {
                    LanneliaChangeStandardTabEventArgs arg = new LanneliaChangeStandardTabEventArgs()
                    {
                        Position = this.ViewModel.TabStandardMovePos
                    };
                    MoveStandardTab(this, arg);
                }
                e.Handled = true;
            }

        }

        /// <summary>
        /// 鼠标抬起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HslHorizontalRulerCtrl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The indent commit uses the last in-drag position recorded by MouseMove, not the
            // release point, so releasing left of the minimum commits the last in-range position.
            if (this.ViewModel.ModifyIndentType != IndentType.None)
            {
                double x = 0;
                switch (this.ViewModel.ModifyIndentType)
                {
                    case IndentType.Space:
                        x = this.ViewModel.SpaceIndentMovePos;
                        break;
                    case IndentType.Tab:
                        x = this.ViewModel.TabIndentMovePos;
                        break;
                    case IndentType.All:
                        x = this.ViewModel.TabIndentMovePos;
                        break;
                    default:
                        return;
                }
                if (ChangeIndent != null)
                {
                    LanneliaChangeIndentEventArgs arg = new LanneliaChangeIndentEventArgs()
                    {
                        IndentType = this.ViewModel.ModifyIndentType,
                        Position = x
                    };
                    ChangeIndent(this, arg);
                }
                // The mode is cleared only after ChangeIndent returns, so subscribers still see
                // the active mode in the view model while handling it.
                this.ViewModel.ModifyIndentType = IndentType.None;
                this.ReleaseMouseCapture();
                e.Handled = true;
            }
            // The three commit blocks are independent. Each active mode is committed and cleared
            // in turn, and each one releases capture.
            if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                if (InsertUserTab != null)
                {
                    // The raw release X is sent without clamping, unlike the values sent during
                    // MoveUserTab.
                    Point p = e.GetPosition(this);
                    LanneliaChangeUserTabEventArgs arg = new LanneliaChangeUserTabEventArgs();
                    arg.Position = p.X;
                    // Pairs the drop position with the tab index recorded when a tab image was
                    // last clicked, or -1 if none has been recorded.
                    arg.UserTabIndex = editUserTabIndex;
                    InsertUserTab(this, arg);
                }
                this.ViewModel.ModifyUserTabType = UserTabType.None;
                this.ReleaseMouseCapture();
                e.Handled = true;
            }
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                // Standard-tab commits clamp the release point again, so the committed position is
                // in range even if the last move event was skipped.
                Point p = e.GetPosition(this);
                double x = p.X;
                double min = GetMinPosition();
                double max = GetMaxPosition();
                if (x < min)
                {
                    x = min;
                } else if (x > max)
                {
                    x = max;
                }
                this.ViewModel.TabStandardMovePos = x;
                if (ChangeStandardTab != null)
                {
                    LanneliaChangeStandardTabEventArgs arg = new LanneliaChangeStandardTabEventArgs()
                    {
                        Position = this.ViewModel.TabStandardMovePos
                    };
                    ChangeStandardTab(this, arg);
                }
                this.ViewModel.ModifyStandardTabType = StandardTabType.None;
                this.ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        #endregion

        #region 公共接口函数

            
        /// <summary>
        /// 更新皮肤
        /// </summary>
        public void ChangedSkin()
        {
            // Forwards a skin change to the standard-tab canvas and the view model. Each is
            // skipped when absent, so this can be called before the template is applied.
            if (this.standardTabCanvas != null)
            {
                this.standardTabCanvas.ChangedSkin();
            }
            if (this.ViewModel != null)
            {
                this.ViewModel.ChangedSkin();
            }
        }

        /// <summary>
        /// 更新内部标尺显示
        /// </summary>
        public void UpdateInner()
        {
            // Does nothing until the template supplies PART_Inner. Callers can invoke it at any
            // time.
            if (innerRuler == null)
            {
                return;
            }
            innerRuler.Render();
        }

        /// <summary>
        /// 更新制表符
        /// </summary>
        public void UpdateUserTab()
        {
            // Safe to call before the template is applied: it returns without redrawing.
            if (userTabCanvas == null)
            {
                return;
            }
            userTabCanvas.UpdateTab();
        }

        /// <summary>
        /// Forwards the index of the tab being modified to the user-tab canvas. It is a no-op when
        /// the template has no PART_UserTab.
        /// </summary>
        public void UpdateModifyUserTab(int modifyIndex)
        {
            if (userTabCanvas == null)
            {
                return;
            }
            userTabCanvas.UpdateModifyUserTab(modifyIndex);
        }

        /// <summary>
        /// 隐藏制表位
        /// </summary>
        /// <param name="hideIndex"></param>
        /// <param name="isHide"></param>
        public void HideUserTab(int hideIndex, bool isHide)
        {
            // Forwards the hide state for one tab index to the canvas. The index is passed through
            // unchecked.
            if (userTabCanvas == null)
            {
                return;
            }
            userTabCanvas.HideUserTab(hideIndex, isHide);
        }
        /// <summary>
        /// 更新标准制表符显示
        /// </summary>
        public void UpdateStandardTab()
        {
            // Redraws standard tabs only when the PART_StarndardTab canvas was found, matching the
            // name used in OnApplyTemplate.
            if (standardTabCanvas == null)
            {
                return;
            }
            standardTabCanvas.UpdateTab();
        }

        /// <summary>
        /// 更新标准制表符移动状态
        /// </summary>
        public void UpdateStandardMoveTab()
        {
            // Refreshes the moving standard-tab marker. It returns early when the canvas is
            // absent.
            if (standardTabCanvas == null)
            {
                return;
            }
            standardTabCanvas.UpdateMoveTab();
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        public bool CancelEditing()
        {
            // Aborts any drag in progress. Each active mode raises its cancel event with a null
            // argument and is reset to None. Move positions are left as they were, and the return
            // value tells the caller whether anything was active.
            bool isCancelled = false;
            if (this.ViewModel.ModifyIndentType != IndentType.None)
            {
                if (CancelMoveIndent != null)
                {
                    CancelMoveIndent(this, null);
                }
                this.ViewModel.ModifyIndentType = IndentType.None;
                isCancelled = true;
            }
            if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                if (CancelMoveUserTab != null)
                {
                    CancelMoveUserTab(this, null);
                }
                this.ViewModel.ModifyUserTabType = UserTabType.None;
                isCancelled = true;
            }
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                if (CancelMoveStandardTab != null)
                {
                    CancelMoveStandardTab(this, null);
                }
                this.ViewModel.ModifyStandardTabType = StandardTabType.None;
                isCancelled = true;
            }
            // Capture is released only when a mode was actually active, so calling this while idle
            // leaves any capture held by other code alone.
            if (isCancelled)
            {
                this.ReleaseMouseCapture();
            }
            return isCancelled;
        }
        #endregion

        #region 内部函数

        /// <summary>
        /// 注销事件
        /// </summary>
        private void UnregisterEvent()
        {
            // Mirrors the subscriptions made in OnApplyTemplate, including the three control-level
            // handlers. Each part is checked for null in the same way.
            if (objectRectangle != null)
            {
                objectRectangle.MouseLeftButtonDown -= objectRectangle_MouseLeftButtonDown;
                objectRectangle.MouseLeftButtonUp -= objectRectangle_MouseLeftButtonUp;
            }

            if (spaceIndentImage != null)
            {
                spaceIndentImage.MouseLeftButtonDown -= spaceIndentImage_MouseLeftButtonDown;
            }
            if (tabIndentImage != null)
            {
                tabIndentImage.MouseLeftButtonDown -= tabIndentImage_MouseLeftButtonDown;
            }
            if (allIndentImage != null)
            {
                allIndentImage.MouseLeftButtonDown -= allIndentImage_MouseLeftButtonDown;
            }
            if (userTabCanvas != null)
            {
                userTabCanvas.ClickUserTabImage -= userTabCanvas_ClickUserTabImage;
            }
            if (standardTabCanvas != null)
            {
                standardTabCanvas.StartStandardTab -= standardTabCanvas_StartStandardTab;
            }
            this.PreviewMouseWheel -= HslHorizontalRulerCtrl_PreviewMouseWheel;
            this.MouseMove -= HslHorizontalRulerCtrl_MouseMove;
            this.MouseUp -= HslHorizontalRulerCtrl_MouseUp;
        }
        /// <summary>
        /// 获取最小坐标
        /// </summary>
        /// <returns></returns>
        private double GetMinPosition()
        {
            // Modes are checked in priority order: standard tab, then user tab, then indent.
            // Bounds are the object range shifted by ViewOffset into control coordinates, with 20
            // added when IsRevertState is set. Example: ObjectStart 100 and ViewOffset 30 give 70,
            // or 90 when IsRevertState is set.
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                if (!this.ViewModel.IsRevertState)
                {
                    return this.ViewModel.ObjectStart - this.ViewModel.ViewOffset;
                }
                return this.ViewModel.ObjectStart - this.ViewModel.ViewOffset + 20;
            }
            else if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                if (!this.ViewModel.IsRevertState)
                {
                    return this.ViewModel.ObjectStart - this.ViewModel.ViewOffset;
                }
                return this.ViewModel.ObjectStart - this.ViewModel.ViewOffset + 20;
            } 
            else
            {
                switch (this.ViewModel.ModifyIndentType)
                {
                    case IndentType.Space:
                    case IndentType.Tab:
                        if (!this.ViewModel.IsRevertState)
                        {
                            return this.ViewModel.ObjectStart - this.ViewModel.ViewOffset;
                        } 
                        return this.ViewModel.ObjectStart - this.ViewModel.ViewOffset + 20;
                    case IndentType.All:
                        // For All, the limit applies to the tab marker but is based on whichever
                        // marker is further left. Example: start 70, SpaceIndentPos 120 and
                        // TabIndentPos 150 give distance 120, delta 50, and minimum 150 - 50 =
                        // 100. The tab marker can move left only as far as the leftmost marker's
                        // distance from the start.
                        double distance = Math.Min(this.ViewModel.SpaceIndentPos, this.ViewModel.TabIndentPos);
                        double start = this.ViewModel.ObjectStart - this.ViewModel.ViewOffset;
                        double delta = distance - start;
                        if (!this.ViewModel.IsRevertState)
                        {
                            return this.ViewModel.TabIndentPos - delta;
                        }
                        return this.ViewModel.TabIndentPos - delta + 20;
                }
            }
            // Reached only when no mode, or an indent type outside the three cases, is active.
            return 0;
        }

        /// <summary>
        /// 获取最大坐标
        /// </summary>
        /// <returns></returns>
        private double GetMaxPosition()
        {
            // Same priority order and revert offset as GetMinPosition, but based on ObjectEnd.
            // Example: ObjectEnd 600 and ViewOffset 30 give 570, or 590 when IsRevertState is set.
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                if (!this.ViewModel.IsRevertState)
                {
                    return this.ViewModel.ObjectEnd - this.ViewModel.ViewOffset;
                }
                return this.ViewModel.ObjectEnd - this.ViewModel.ViewOffset + 20;

            }
            else if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                if (!this.ViewModel.IsRevertState)
                {
                    return this.ViewModel.ObjectEnd - this.ViewModel.ViewOffset;
                }
                return this.ViewModel.ObjectEnd - this.ViewModel.ViewOffset + 20;
            } 
            else
            {
                switch (this.ViewModel.ModifyIndentType)
                {
                    case IndentType.Space:
                    case IndentType.Tab:
                        if (!this.ViewModel.IsRevertState)
                        {
                            return this.ViewModel.ObjectEnd - this.ViewModel.ViewOffset;
                        } 
                        return this.ViewModel.ObjectEnd - this.ViewModel.ViewOffset + 20;
                    case IndentType.All:
                        // For All, the room left of the rightmost marker limits how far the tab
                        // marker can move right. Example: end 570, positions 120 and 150 give
                        // delta 570 - 150 = 420, and maximum 150 + 420 = 570. With the tab marker
                        // on the left (tab 120, space 150), the maximum becomes 120 + 420 = 540.
                        double distance = Math.Max(this.ViewModel.SpaceIndentPos, this.ViewModel.TabIndentPos);
                        double end = this.ViewModel.ObjectEnd - this.ViewModel.ViewOffset;
                        double delta = end - distance;
                        if (!this.ViewModel.IsRevertState)
                        {
                            return this.ViewModel.TabIndentPos + delta;
                        }
                        return this.ViewModel.TabIndentPos + delta + 20;
                }
            }
            // Same fallback as GetMinPosition when no listed mode is active.
            return 0;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// 对象释放
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Handlers are removed first, while the part references are still set. Once the
                // fields are nulled below, they could no longer be unhooked.
                UnregisterEvent();

                if (innerRuler != null)
                {
                    innerRuler.Dispose();
                    innerRuler = null;
                }
                objectRectangle = null;
                spaceIndentImage = null;
                tabIndentImage = null;
                allIndentImage = null;
                userTabCanvas = null;
                standardTabCanvas = null;

                // Clears the data context and disposes the view model. The ViewModel property
                // still refers to the disposed object afterwards.
                this.DataContext = null;
                if (this.ViewModel != null)
                {
                    this.ViewModel.Dispose();
                }                
            }            
            // Set on every path past the guard, so a second call returns at once.
            disposed = true;
        }
        #endregion
        #region 自定义委托

        /// <summary>
        /// 缩进改变事件委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ChangeIndentHandler(object sender, LanneliaChangeIndentEventArgs e);
        /// <summary>
        /// 制表符改变委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ChangeUserTabHandler(object sender, LanneliaChangeUserTabEventArgs e);

        /// <summary>
        /// 标准制表符改变委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ChangeStandartTabHandler(object sender, LanneliaChangeStandardTabEventArgs e);
        #endregion
    }
}
