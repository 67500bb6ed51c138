/*
 * Vertical ruler control that lets the user drag paragraph indents, user tab stops and the
 * standard tab along the Y axis, and reports each step through events. OnApplyTemplate looks up
 * the named template parts and hooks their mouse handlers. Mouse-downs on the indent images and
 * the standard tab set ModifyIndentType or ModifyStandardTabType on the view model and capture the
 * mouse; ModifyUserTabType is read and cleared here. While a mode is set, MouseMove clamps the
 * pointer's Y between GetMinPosition and GetMaxPosition, stores it in the view model and raises
 * the move event. MouseUp raises the commit event, clears the mode and releases capture, while
 * CancelEditing clears every mode without committing.
 */
using Hsl.Controls.ViewModel;
namespace Lannelia.Controls.Widget
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Lannelia.Controls.ViewModel;
    using Hsl.Controls.Util;

    public class LanneliaVerticalRulerCtrl : ContentControl, IDisposable
    {
        /// <summary>
        /// These template parts are found by name in OnApplyTemplate. Each stays null until the
        /// template is applied, if the part is missing or has another type, and again after
        /// Dispose.
        /// </summary>
        private LanneliaVerticalRulerInner innerRuler = null;
        private System.Windows.Shapes.Rectangle objectRectangle = null;
        private ImageImpl spaceIndentImage = null;
        private ImageImpl tabIndentImage = null;
        private ImageImpl allIndentImage = null;
        private LanneliaUserTabCanvas userTabCanvas = null;
        private LanneliaRulerStandardTabCanvas standardTabCanvas = null;

        /// <summary>
        /// Registers ViewModel and points DefaultStyleKey at this type, so WPF applies this
        /// control's default style, whose template must supply the named parts OnApplyTemplate
        /// searches for.
        /// </summary>
        static LanneliaVerticalRulerCtrl()
        {
            ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(LanneliaRulerViewModel), typeof(LanneliaVerticalRulerCtrl), new PropertyMetadata(null));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaVerticalRulerCtrl), new FrameworkPropertyMetadata(typeof(LanneliaVerticalRulerCtrl)));
        }
        public static readonly DependencyProperty ViewModelProperty;

        #region 属性

        /// <summary>
        /// 标尺视图模型
        /// </summary>
        public LanneliaRulerViewModel ViewModel
        {
            get { return (LanneliaRulerViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        #endregion

        #region 构造函数

        public LanneliaVerticalRulerCtrl()
            : base()
        {
            // Each instance creates its own view model from the shared engine; Dispose later
            // disposes whatever ViewModel holds at that time.
            this.ViewModel = new Lannelia.Controls.ViewModel.LanneliaRulerViewModel(LanneliaControlEngineSite.Instance.Engine, true);
        }

        #endregion

        #region 成员变量

        /// <summary>
        /// Guards Dispose so the inner ruler and view model are disposed at most once.
        /// </summary>
        private bool disposed = false;

        #endregion

        #region IDispose

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // Handlers are detached before the part fields are cleared, because UnregisterEvent
            // needs those references to find what to unhook.
            if (disposing)
            {
                //释放托管的资源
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
                this.DataContext = null;
                // The property keeps pointing at the disposed view model; only its Dispose is
                // called.
                if (this.ViewModel != null)
                {
                    this.ViewModel.Dispose();
                }
            }

            disposed = true;
        }
        #endregion

        #region 事件

        #region 开始移动缩排

        public delegate void ChangeIndentHandler(object sender, LanneliaChangeIndentEventArgs e);

        /// <summary>
        /// 开始移动缩排
        /// </summary>
        public event ChangeIndentHandler StartMoveIndent;
        #endregion

        #region 鼠标移动缩排

        /// <summary>
        /// 鼠标移动缩排
        /// </summary>
        public event ChangeIndentHandler MouseMoveIndent;
        #endregion

        #region 结束移动缩排

        /// <summary>
        /// 结束移动缩排
        /// </summary>
        public event ChangeIndentHandler ChangeIndent;
        #endregion

        #region 取消缩排

        /// <summary>
        /// 取消缩排
        /// </summary>
        public event ChangeIndentHandler CancelMoveIndent;

        #endregion

        #region 点击制表符区域

        /// <summary>
        /// 点击制表符区域
        /// </summary>
        public delegate void ChangeUserTabHandler(object sender, LanneliaChangeUserTabEventArgs e);
        public event ChangeUserTabHandler ClickUserTab;

        #endregion

        #region 插入制表符

        /// <summary>
        /// 插入制表符
        /// </summary>
        public event ChangeUserTabHandler InsertUserTab;

        #endregion

        #region 移动制表符

        /// <summary>
        /// 移动制表符
        /// </summary>
        public event ChangeUserTabHandler MoveUserTab;

        #endregion

        #region 取消制表符

        /// <summary>
        /// 取消移动制表符
        /// </summary>
        public event ChangeUserTabHandler CancelMoveUserTab;
        #endregion

        #region 点击制表符图片

        /// <summary>
        /// 点击制表符图片
        /// </summary>
        public event ChangeUserTabHandler ClickUserTabImage;
        #endregion

        #region 点击标准制表符

        public delegate void ChangeStandartTabHandler(object sender, LanneliaChangeStandardTabEventArgs e);

        /// <summary>
        /// 开始移动标准制表符
        /// </summary>
        public event ChangeStandartTabHandler StartStandardTab;
        #endregion

        #region 结束移动标准制表符

        /// <summary>
        /// 结束移动标准制表符
        /// </summary>
        public event ChangeStandartTabHandler ChangeStandardTab;

        #endregion

        #region 鼠标移动标准制表符

        /// <summary>
        /// 鼠标移动标准制表符
        /// </summary>
        public event ChangeStandartTabHandler MoveStandardTab;

        #endregion

        #region 取消标准制表符

        /// <summary>
        /// 取消标准制表符
        /// </summary>
        public event ChangeStandartTabHandler CancelMoveStandardTab;
        #endregion

        #region 控件事件

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Parts are searched by name anywhere under this control. A missing or differently
            // typed part leaves its field null, and the handlers for it are not hooked.
            innerRuler = HslSearchControl.GetDescendantByName(this, "PART_Inner") as LanneliaVerticalRulerInner;
            objectRectangle = HslSearchControl.GetDescendantByName(this, "PART_Object") as System.Windows.Shapes.Rectangle;
            if (objectRectangle != null)
            {
                // The rectangle is the ruler's object area, and a click on it starts a new user
                // tab.
                objectRectangle.MouseLeftButtonDown += new MouseButtonEventHandler(objectRectangle_MouseLeftButtonDown);
                objectRectangle.MouseLeftButtonUp += new MouseButtonEventHandler(objectRectangle_MouseLeftButtonUp);
            }
            spaceIndentImage = HslSearchControl.GetDescendantByName(this, "Part_SpaceIndentImage") as ImageImpl;
            if (spaceIndentImage != null)
            {
                spaceIndentImage.MouseLeftButtonDown += new MouseButtonEventHandler(spaceIndentImage_MouseLeftButtonDown);
            }
            tabIndentImage = HslSearchControl.GetDescendantByName(this, "Part_TabIndentImage") as ImageImpl;
            if (tabIndentImage != null)
            {
                tabIndentImage.MouseLeftButtonDown += new MouseButtonEventHandler(tabIndentImage_MouseLeftButtonDown);
            }
            allIndentImage = HslSearchControl.GetDescendantByName(this, "Part_AllIndentImage") as ImageImpl;
            if (allIndentImage != null)
            {
                allIndentImage.MouseLeftButtonDown += new MouseButtonEventHandler(allIndentImage_MouseLeftButtonDown);
            }
            userTabCanvas = HslSearchControl.GetDescendantByName(this, "PART_UserTab") as LanneliaUserTabCanvas;
            if(userTabCanvas != null)
            {
                userTabCanvas.ClickUserTabImage += new LanneliaUserTabCanvas.ChangeUserTabHandler(userTabCanvas_ClickUserTabImage);
            }
            standardTabCanvas = HslSearchControl.GetDescendantByName(this, "PART_StarndardTab") as LanneliaRulerStandardTabCanvas;
            if (standardTabCanvas != null)
            {
                standardTabCanvas.StartStandardTab += new LanneliaRulerStandardTabCanvas.ChangeStandartTabHandler(standardTabCanvas_StartStandardTab);
            }
            // These three are hooked on the control itself, so they keep firing while this control
            // holds mouse capture, even when the pointer is outside it.
            this.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(LanneliaVerticalRulerCtrl_PreviewMouseWheel);
            this.MouseMove += new MouseEventHandler(LanneliaHorizontalRulerCtrl_MouseMove);
            this.MouseUp += new MouseButtonEventHandler(LanneliaHorizontalRulerCtrl_MouseUp);
        }

        /// <summary>
        /// 屏蔽缩放
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">按钮</param>
        private void LanneliaVerticalRulerCtrl_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            //屏蔽缩放
            e.Handled = true;
        }
        #region 点击到Rectangle
        private void objectRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //第二个标尺不显示标尺图标
            if (this.ViewModel.RulerStyle != RulerStyle.RulerStyleVert)
            {
                return;
            }
            //超过20个不允许新增制表符
            if (this.ViewModel.UserTabCount >= 20)
            {
                return;
            }
            if (this.ClickUserTab != null)
            {
                // Position is the Y offset in this control's coordinates, which is the axis of a
                // vertical ruler.
                Point p = e.GetPosition(this);
                LanneliaChangeUserTabEventArgs args = new LanneliaChangeUserTabEventArgs();
                args.Position = p.Y;
                this.ClickUserTab(this, args);
                // Handled acts as consent here. If a ClickUserTab subscriber leaves it false, the
                // click is swallowed and no capture starts. Only when a subscriber sets it, or
                // when nobody subscribes, does the control capture the mouse.
                if (!args.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }
            this.CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// Ends any capture begun by the mouse-down above; it raises no event and clears no mode.
        /// </summary>
        private void objectRectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ReleaseMouseCapture();
            e.Handled = true;
        }
        #endregion
        /// <summary>
        /// Capture is taken even without a subscriber. editUserTabIndex is updated only when one
        /// exists; otherwise it keeps its last value (-1 at start) for the next InsertUserTab.
        /// </summary>
        private void userTabCanvas_ClickUserTabImage(object sender, LanneliaChangeUserTabEventArgs e)
        {
            this.CaptureMouse();
            if(ClickUserTabImage != null)
            {
                editUserTabIndex = e.UserTabIndex;
                ClickUserTabImage(this, e);
            }
            
        }

        /// <summary>
        /// The Standard mode is set before raising the event, so the following MouseMove and
        /// MouseUp calls drag and commit the standard tab whatever the subscriber does.
        /// </summary>
        private void standardTabCanvas_StartStandardTab(object sender, LanneliaChangeStandardTabEventArgs e)
        {
            this.CaptureMouse();
            this.ViewModel.ModifyStandardTabType = StandardTabType.Standard;
            if (StartStandardTab != null)
            {
                StartStandardTab(this, e);
            }
        }
        #region 点击到ImageImpl

        /// <summary>
        /// Seeding the move position with the current one means a click released without moving
        /// commits the unchanged position. The mode and capture are set only if StartMoveIndent has
        /// no subscriber or a subscriber sets args.Handled.
        /// </summary>
        private void spaceIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ViewModel.SpaceIndentMovePos = this.ViewModel.SpaceIndentPos;
            if (this.StartMoveIndent != null)
            {
                LanneliaChangeIndentEventArgs args = new LanneliaChangeIndentEventArgs();
                args.IndentType = IndentType.Space;
                args.Position = this.ViewModel.SpaceIndentMovePos;
                this.StartMoveIndent(this, args);
                if (!args.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }
            this.ViewModel.ModifyIndentType = IndentType.Space;
            this.CaptureMouse();
            e.Handled = true;
        }
        /// <summary>
        /// Same sequence as the space indent, applied to the tab indent.
        /// </summary>
        private void tabIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ViewModel.TabIndentMovePos = this.ViewModel.TabIndentPos;
            if (StartMoveIndent != null)
            {
                LanneliaChangeIndentEventArgs args = new LanneliaChangeIndentEventArgs();
                args.IndentType = IndentType.Tab;
                args.Position = this.ViewModel.TabIndentMovePos;
                this.StartMoveIndent(this, args);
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
        /// Moves both indents as one. Both move positions are seeded, but the reported and dragged
        /// position is the tab indent's, and GetMinPosition and GetMaxPosition limit it so the
        /// other indent stays in range.
        /// </summary>
        private void allIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ViewModel.SpaceIndentMovePos = this.ViewModel.SpaceIndentPos;
            this.ViewModel.TabIndentMovePos = this.ViewModel.TabIndentPos;
            if (this.StartMoveIndent != null)
            {
                LanneliaChangeIndentEventArgs args = new LanneliaChangeIndentEventArgs();
                args.IndentType = IndentType.All;
                args.Position = this.ViewModel.TabIndentMovePos;
                this.StartMoveIndent(this, args);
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
        #endregion
        /// <summary>
        /// The three mode branches are independent and run in this order, each using the pointer's
        /// Y relative to this control.
        /// </summary>
        private void LanneliaHorizontalRulerCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.ViewModel.ModifyIndentType != IndentType.None)
            {
                Point p = e.GetPosition(this);
                double pos = p.Y;
                
                double min = GetMinPosition();
                double max = GetMaxPosition();
                // Below the minimum the handler returns at once. The indent stays where it was,
                // the event is not marked handled, and the user tab and standard tab branches are
                // skipped for this move. Above the maximum the position is pinned to the maximum.
                if(pos < min)
                {
                    return;
                }
                if(pos > max)
                {
                    pos = max;
                }
                switch (this.ViewModel.ModifyIndentType)
                {
                    case IndentType.Space:
                        this.ViewModel.SpaceIndentMovePos = pos;
                        break;
                    case IndentType.Tab:
                        this.ViewModel.TabIndentMovePos = pos;
                        break;
                    // For All only the tab indent's move position follows the pointer; the space
                    // indent's keeps its seeded value.
                    case IndentType.All:
                        this.ViewModel.TabIndentMovePos = pos;
                        break;
                    default:
                        // With any other mode nothing further runs in this handler.
                        return;
                }
                if (this.MouseMoveIndent != null)
                {
                    LanneliaChangeIndentEventArgs args = new LanneliaChangeIndentEventArgs();
                    args.IndentType = this.ViewModel.ModifyIndentType;
                    args.Position = pos;
                    this.MouseMoveIndent(this, args);
                }
                e.Handled = true;
            }

            // Without a MoveUserTab subscriber this branch does nothing, not even marking the
            // event handled.
            if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                if(this.MoveUserTab != null)
                {
                    Point p = e.GetPosition(this);
                    double pos = p.Y;
                    
                    double min = GetMinPosition();
                    double max = GetMaxPosition();
                    //移动位置小于最小位置
                    if (pos < min)
                    {
                        pos = min;
                    }
                    //移动位置大于最大位置
                    else if (pos > max)
                    {
                        pos = max;
                    }
                    // Builds a hit band in screen coordinates around the object rectangle, widened
                    // by 30 on each side. For example, a rectangle at X 100 with width 20 gives a
                    // band from 70 to 150. Its height is GetObjectEnd minus GetObjectStart.
                    Point hoffset = CoordinateUtil.PixelPointToDipPoint(objectRectangle.PointToScreen(new Point(0, 0)));
                    Rect rect = new Rect(hoffset, objectRectangle.RenderSize);
                    rect.X -= 30;
                    rect.Width += 60;
                    rect.Height = this.GetObjectEnd() - this.GetObjectStart();
                    // The pointer goes through the same conversion as the rectangle origin, so
                    // both are compared in one coordinate space.
                    Point screenDipPoint = CoordinateUtil.PixelPointToDipPoint(this.PointToScreen(p));
                    if (this.MoveUserTab != null)
                    {
                        LanneliaChangeUserTabEventArgs args = new LanneliaChangeUserTabEventArgs();
                        // Inside the band the clamped position is sent and IsAddUserTab is set.
                        // Outside it, args.Position keeps its default and IsAddUserTab is cleared.
                        if (rect.Contains(screenDipPoint))
                        {
                            args.Position = pos;
                            this.ViewModel.IsAddUserTab = true;
                        }
                        else
                        {
                            this.ViewModel.IsAddUserTab = false;
                        }
                        this.MoveUserTab(this, args);
                    }

                    e.Handled = true;
                }
            }
            // Unlike the indent branch, a pointer outside the range is pinned to the nearest limit
            // instead of being ignored.
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                Point p = e.GetPosition(this);
                double pos = p.Y;

                double min = GetMinPosition();
                double max = GetMaxPosition();
                //移动位置小于最小位置
                if (pos < min)
                {
                    pos = min;
                }
                //移动位置大于最大位置
                else if (pos > max)
                {
                    pos = max;
                }
                this.ViewModel.TabStandardMovePos = pos;
                if (this.MoveStandardTab != null)
                {
                    LanneliaChangeStandardTabEventArgs args = new LanneliaChangeStandardTabEventArgs();
                    args.Position = this.ViewModel.TabStandardMovePos;
                    this.MoveStandardTab(this, args);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Each active mode is committed and cleared in the same order as in MouseMove.
        /// </summary>
        private void LanneliaHorizontalRulerCtrl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel.ModifyIndentType != IndentType.None)
            {
                // Indents commit the last position MouseMove stored, or the seeded start position
                // if the pointer never moved, not the pointer's position at release.
                double pos = 0;
                switch (this.ViewModel.ModifyIndentType)
                {
                    case IndentType.Space:
                        pos = this.ViewModel.SpaceIndentMovePos;
                        break;
                    case IndentType.Tab:
                        pos = this.ViewModel.TabIndentMovePos;
                        break;
                    case IndentType.All:
                        pos = this.ViewModel.TabIndentMovePos;
                        break;
                    default:
                        return;
                }

                if (this.ChangeIndent != null)
                {
                    LanneliaChangeIndentEventArgs args = new LanneliaChangeIndentEventArgs();
                    args.IndentType = this.ViewModel.ModifyIndentType;
                    args.Position = pos;
                    this.ChangeIndent(this, args);
                }
                this.ViewModel.ModifyIndentType = IndentType.None;
                this.ReleaseMouseCapture();
                e.Handled = true;
            }
            if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                // The user tab commit sends the raw, unclamped Y at release together with the
                // index recorded when a tab image was clicked. The mode is cleared and capture
                // released even without an InsertUserTab subscriber.
                if(this.InsertUserTab != null)
                {
                    Point p = e.GetPosition(this);
                    LanneliaChangeUserTabEventArgs args = new LanneliaChangeUserTabEventArgs();
                    args.Position = p.Y;
                    args.UserTabIndex = this.editUserTabIndex;
                    this.InsertUserTab(this, args);
                }
                this.ViewModel.ModifyUserTabType = UserTabType.None;
                this.ReleaseMouseCapture();
                e.Handled = true;
            }
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                // The standard tab is clamped again at release and TabStandardMovePos is updated,
                // so the committed value is the release point pinned to the range.
                Point p = e.GetPosition(this);
                double pos = p.Y;

                double min = GetMinPosition();
                double max = GetMaxPosition();
                //移动位置小于最小位置
                if (pos < min)
                {
                    pos = min;
                }
                //移动位置大于最大位置
                else if (pos > max)
                {
                    pos = max;
                }
                this.ViewModel.TabStandardMovePos = pos;
                if (this.ChangeStandardTab != null)
                {
                    LanneliaChangeStandardTabEventArgs args = new LanneliaChangeStandardTabEventArgs();
                    args.Position = this.ViewModel.TabStandardMovePos;
                    this.ChangeStandardTab(this, args);
                }
                this.ViewModel.ModifyStandardTabType = StandardTabType.None;
                this.ReleaseMouseCapture();
                e.Handled = true;
            }
        }
        #endregion
        #endregion

        #region 其他方法

        /// <summary>
        /// Forwards a skin change to the standard tab canvas and the view model, skipping whichever
        /// is null.
        /// </summary>
        public void ChangedSkin()
        {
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
        /// 更新页边距和段缩进
        /// </summary>
        public void UpdateInner()
        {
            // This and the other Update methods do nothing before the template is applied or after
            // Dispose, because the part fields are null then.
            if (innerRuler == null) return;

            innerRuler.Render();
        }

        /// <summary>
        /// 更新制表符
        /// </summary>
        public void UpdateUserTab()
        {
            if (userTabCanvas == null) return;
            userTabCanvas.UpdateTab();
        }

        /// <summary>
        /// 修改制表符
        /// </summary>
        /// <param name="modifyIndex">修改索引</param>
        public void UpdateModifyUserTab(int modifyIndex)
        {
            if (userTabCanvas == null) return;
            userTabCanvas.UpdateModifyUserTab(modifyIndex);
        }

        /// <summary>
        /// 隐藏制表符
        /// </summary>
        /// <param name="hideIndex">隐藏索引</param>
        public void HideUserTab(int hideIndex, bool isHide)
        {
            if (userTabCanvas == null) return;
            userTabCanvas.HideUserTab(hideIndex, isHide);
        }

        /// <summary>
        /// 更新标准制表符
        /// </summary>
        public void UpdateStandardTab()
        {
            if (standardTabCanvas == null) return;
            standardTabCanvas.UpdateTab();
        }

        public void UpdateStandardMoveTab()
        {
            if (standardTabCanvas == null) return;
            standardTabCanvas.UpdateMoveTab();
        }

        /// <summary>
        /// 取消编辑操作
        /// </summary>
        /// <returns>true-可取消 false-不可取消</returns>
        public bool CancelEditing()
        {
            // Every active mode is cancelled, not just the first one found. Cancel events are
            // raised with null arguments, so subscribers must not read e. Move positions are left
            // as they were; only the modes are cleared.
            bool retVal = false;
            if (this.ViewModel.ModifyIndentType != IndentType.None)
            {
                if (this.CancelMoveIndent != null)
                {
                    this.CancelMoveIndent(this, null);
                }
                this.ViewModel.ModifyIndentType = IndentType.None;
                retVal = true;
            }
            if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                if (this.CancelMoveUserTab != null)
                {
                    this.CancelMoveUserTab(this, null);
                }
                this.ViewModel.ModifyUserTabType = UserTabType.None;
                retVal = true;
            }
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                if (this.CancelMoveStandardTab != null)
                {
                    this.CancelMoveStandardTab(this, null);
                }
                this.ViewModel.ModifyStandardTabType = StandardTabType.None;
                retVal = true;
            }

            // Capture is released only when some mode was active. A call with nothing in progress
            // leaves capture untouched and returns false.
            if (retVal)
            {
                this.ReleaseMouseCapture();
            }
            return retVal;
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// Removing a newly created delegate works because delegates compare equal by target and
        /// method, so these calls undo the subscriptions made in OnApplyTemplate.
        /// </summary>
        private void UnregisterEvent()
        {
            if (objectRectangle != null)
            {
                objectRectangle.MouseLeftButtonDown -= new MouseButtonEventHandler(objectRectangle_MouseLeftButtonDown);
                objectRectangle.MouseLeftButtonUp -= new MouseButtonEventHandler(objectRectangle_MouseLeftButtonUp);
            }

            if (spaceIndentImage != null)
            {
                spaceIndentImage.MouseLeftButtonDown -= new MouseButtonEventHandler(spaceIndentImage_MouseLeftButtonDown);
            }
            if (tabIndentImage != null)
            {
                tabIndentImage.MouseLeftButtonDown -= new MouseButtonEventHandler(tabIndentImage_MouseLeftButtonDown);
            }
            if (allIndentImage != null)
            {
                allIndentImage.MouseLeftButtonDown -= new MouseButtonEventHandler(allIndentImage_MouseLeftButtonDown);
            }
            if (this.userTabCanvas != null)
            {
                userTabCanvas.ClickUserTabImage -= userTabCanvas_ClickUserTabImage;
            }
            if (standardTabCanvas != null)
            {
                standardTabCanvas.StartStandardTab -= standardTabCanvas_StartStandardTab;
            }
            this.PreviewMouseWheel -= LanneliaVerticalRulerCtrl_PreviewMouseWheel;
            this.MouseMove -= LanneliaHorizontalRulerCtrl_MouseMove;
            this.MouseUp -= LanneliaHorizontalRulerCtrl_MouseUp;
        }

        /// <summary>
        /// 获得最小移动距离
        /// </summary>
        /// <returns>距离</returns>
        private double GetMinPosition()
        {
            // Returns the smallest Y a drag may reach, in the pointer's coordinates: the object
            // start shifted by ViewOffset. The standard tab mode is checked first, then the user
            // tab mode, then the indent mode.
            double start = this.GetObjectStart();

            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                return start - this.ViewModel.ViewOffset;
            }
			if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                return start - this.ViewModel.ViewOffset;
            }
			
            switch (this.ViewModel.ModifyIndentType)
            {
                case IndentType.Space:
                case IndentType.Tab:
                    return start - this.ViewModel.ViewOffset;
                case IndentType.All:
                    // For All, minPos is how far the nearer indent lies past the bound, and the
                    // tab indent may move up by that much. For example, start 50 and ViewOffset 10
                    // give a bound of 40. With SpaceIndentPos 60 and TabIndentPos 90, minPos is 20
                    // and the minimum is 70, the point where the space indent would reach 40.
                    double minPos = Math.Min(this.ViewModel.SpaceIndentPos, this.ViewModel.TabIndentPos) - (start - this.ViewModel.ViewOffset);
                    return this.ViewModel.TabIndentPos - minPos;
                default:
                    break;
            }

            // With no mode active the limit is 0.
            return 0;
        }

        /// <summary>
        /// 获得最大移动距离
        /// </summary>
        /// <returns>距离</returns>
        private double GetMaxPosition()
        {
            double end = this.GetObjectEnd();

            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                return end - this.ViewModel.ViewOffset;
            }
			if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                return end - this.ViewModel.ViewOffset;
            }
            switch (this.ViewModel.ModifyIndentType)
            {
                case IndentType.Space:
                case IndentType.Tab:
                    return end - this.ViewModel.ViewOffset;
                case IndentType.All:
                    // For All, leftDis is the room between the farther indent and the bound. For
                    // example, end 450 and ViewOffset 10 give a bound of 440. With SpaceIndentPos
                    // 120 and TabIndentPos 90, leftDis is 320 and the maximum is 410, where the
                    // space indent would reach 440.
                    double maxPos = Math.Max(this.ViewModel.SpaceIndentPos, this.ViewModel.TabIndentPos);
                    double leftDis = (end - this.ViewModel.ViewOffset) - maxPos;
                    return this.ViewModel.TabIndentPos + leftDis;
                default:
                    break;
            }

            return 0;
        }

        /// <summary>
        /// In the reverted state start and end swap, so GetMinPosition takes its bound from
        /// ObjectEnd and GetMaxPosition from ObjectStart.
        /// </summary>
        private double GetObjectStart()
        {
            //正常
            if (!this.ViewModel.IsRevertState)
            {
                return this.ViewModel.ObjectStart;
            }
            //反转
            else
            {
                return this.ViewModel.ObjectEnd;
            }
        }

        private double GetObjectEnd()
        {
            //正常
            if (!this.ViewModel.IsRevertState)
            {
                return this.ViewModel.ObjectEnd;
            }
            //反转
            else
            {
                return this.ViewModel.ObjectStart;
            }
        }
        #endregion

        /// <summary>
        /// Index of the user tab image last clicked while ClickUserTabImage had a subscriber, and
        /// -1 until then. It is passed as UserTabIndex on InsertUserTab and is not reset
        /// afterwards.
        /// </summary>
        private int editUserTabIndex = -1;
    }
}
