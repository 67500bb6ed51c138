/*
 * Connects a horizontal ruler control to the document view. It converts page, object, zero-point
 * and scroll positions from logical units into device-independent units for the ruler's view
 * model, and turns drags on the ruler into calls on a proxy: paragraph indents, user tab stops and
 * the standard tab interval. Each drag runs as start, then moves, then either an end or a cancel.
 * The handlers share guidelinePosition, selectedUserTabsImage, the origin positions and
 * moveStandardIndex, and reset them when the drag finishes. While dragging, the code draws the
 * previous guideline position again before drawing the new one, and draws the stored position once
 * more at the end. UpdateRenderData rebuilds all view-model geometry with the current zoom, and
 * the control's Update methods are called after it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Hsl.Controls.ViewModel;
using Hsl.Controls.Widget;
using HslAppModule;
using HslChangeIndentEventArgs = Lannelia.Controls.Widget.LanneliaChangeIndentEventArgs;
using HslChangeStandardTabEventArgs = Lannelia.Controls.Widget.LanneliaChangeStandardTabEventArgs;
using HslChangeUserTabEventArgs = Lannelia.Controls.Widget.LanneliaChangeUserTabEventArgs;
using HslUserTab = Lannelia.Controls.ViewModel.LanneliaUserTab;

namespace Hsl.Ruler
{
    /// <summary>
    /// IHslRuler implementation for the horizontal direction. It owns one control and one proxy,
    /// and Dispose releases both.
    /// </summary>
    public class HslHorizontalRuler : IHslRuler, IDisposable
    {
        #region Fields

        private const int userTabMaxCount = 20;
        /// <summary>
        /// Lower bound, in logical units, for the standard tab interval. StartTabSpaceEdit raises
        /// smaller sizes to it, and StartStandardTab converts it to device units to clamp drags.
        /// </summary>
        private const double minStandartTapSize = 182880;
        /// <summary>
        /// Zoom factor where 1 means 100%. UpdateRuler stores the percentage divided by 100, so 150
        /// becomes 1.5. Every logical/device conversion in this class uses it.
        /// </summary>
        private double zoom = 1;
        /// <summary>
        /// Proxy index of the user tab being dragged or just added. -1 means none, and
        /// InsertUserTab and MoveUserTab then return early.
        /// </summary>
        private int selectedUserTabsImage = -1;
        private HslHorizontalRulerCtrl rulerCtrl;
        private HslRulerProxy rulerProxy;
        /// <summary>
        /// Ruler type given to the proxy and exposed through Type.
        /// </summary>
        private int type;

        //페이지 여백
        int pageStart;
        /// <summary>
        /// Page edges in logical units. UpdateRenderData converts them with the current zoom.
        /// </summary>
        int pageEnd;
        //페이지내 객체 여백
        int objectLeft;
        /// <summary>
        /// Left and right edges of the edited object in logical units, set by StartTabSpaceEdit and
        /// UpdateTabEditSpace.
        /// </summary>
        int objectRight;
        //페이지 논리 거리
        int viewOffset;
        /// <summary>
        /// Ruler zero point in logical units. UpdateRenderData turns it into ZeroPosition relative
        /// to the page start.
        /// </summary>
        int zeroPosition;

        //눈금자 들여쓰기 레이아웃 시 가이드라인
        double guidelinePosition;
        /// <summary>
        /// User tab position at drag start, relative to the object's start. InsertUserTab falls
        /// back to it when the drop lands at or before the object start, and UpdateRenderData
        /// copies it to the view model.
        /// </summary>
        double originUserTabPos;
        /// <summary>
        /// Current dragged user tab position, in the same object-relative units as
        /// originUserTabPos.
        /// </summary>
        double moveUserTabPos;
        /// <summary>
        /// When true, InsertUserTab places the tab at interval 0 and then clears the flag.
        /// </summary>
        bool isUserTabStartPos;
        /// <summary>
        /// Snapped position plus ObjectStart and ViewOffset, taken when a standard tab drag starts.
        /// Move and change measure the drag from it.
        /// </summary>
        double originStandardTabPos;
        /// <summary>
        /// Index of the grabbed standard tab mark. The drag distance is divided by it, so dragging
        /// the nth mark by d changes the interval by d/n.
        /// </summary>
        int moveStandardIndex;
        /// <summary>
        /// minStandartTapSize converted to device-independent units at the zoom in effect when the
        /// standard tab drag began.
        /// </summary>
        double minStandardTapDeviceSize;
        /// <summary>
        /// Standard tab interval in logical units, never below minStandartTapSize once
        /// StartTabSpaceEdit has run.
        /// </summary>
        double normalTabSize;

        private bool disposed = false;

        #endregion


        #region Ctor

        /// <summary>
        /// Creates the control and the proxy, then subscribes every drag handler. Dispose must
        /// unsubscribe them before the control is released.
        /// </summary>
        public HslHorizontalRuler(HslViewProxy viewProxy, int type)
        {
            this.type = type;
            rulerCtrl = new HslHorizontalRulerCtrl();
            rulerProxy = new HslRulerProxy(viewProxy, type);
            RegisterEvent();
        }

        #endregion


        #region IDisposable implementation

        /// <summary>
        /// Public entry. A second call does nothing because of the disposed flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Handlers are unsubscribed before rulerCtrl is set to null; UnregisterEvent does nothing
        /// once the control is gone. With disposing false, only the flag is set.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // 관리 상태(관리 개체)를 삭제합니다.
                    UnregisterEvent();
                    rulerCtrl.Dispose();
                    rulerCtrl = null;

                    if (rulerProxy != null)
                    {
                        rulerProxy.Dispose();
                        rulerProxy = null;
                    }
                }
                disposed = true;
            }
        }

        #endregion


        #region Events

        /// <summary>
        /// Starts an indent drag. If the text editor has no focus, the event is reported as
        /// unhandled and no editing state changes. The start position is used without snapping.
        /// </summary>
        private void rulerCtrl_StartMoveIndent(object sender, HslChangeIndentEventArgs e)
        {
            if (rulerProxy != null)
            {
                if (rulerProxy.IsFocusTextEditor() == false)
                {
                    e.Handled = false;
                    return;
                }

                rulerProxy.SetTabEditing(true);

                double newTabSpace = e.Position;
                SetIndentMovePosition(e.IndentType, newTabSpace);
                // The guideline and the stored position both add ViewOffset to the event position;
                // later moves compare against and redraw this stored value.
                DrawTabSpaceGuideline(newTabSpace + rulerCtrl.ViewModel.ViewOffset);
                guidelinePosition = newTabSpace + rulerCtrl.ViewModel.ViewOffset;

                e.Handled = true;
            }
        }

        /// <summary>
        /// Ends an indent drag. It sets the preview marker, draws the stored guideline position
        /// once more, and commits the event position as given, unsnapped, through
        /// SetIndentPosition.
        /// </summary>
        private void rulerCtrl_ChangeIndent(object sender, HslChangeIndentEventArgs e)
        {
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(false);

                double newTabSpace = e.Position;
                SetIndentMovePosition(e.IndentType, newTabSpace);
                DrawTabSpaceGuideline(guidelinePosition);
                SetIndentPosition(e.IndentType, newTabSpace);
            }

            // Cleared even when the proxy is null, so the next drag starts without a stored
            // guideline.
            guidelinePosition = 0;
        }

        /// <summary>
        /// Live indent drag. The position is snapped before it moves the preview marker, and the
        /// guideline is redrawn only when the snapped value differs from the stored one.
        /// </summary>
        private void rulerCtrl_MouseMoveIndent(object sender, HslChangeIndentEventArgs e)
        {
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(true);

                var newTabSpace = SnapPosition(e.Position);
                SetIndentMovePosition(e.IndentType, newTabSpace);

                if (guidelinePosition != newTabSpace)
                {
                    DrawTabSpaceGuideline(guidelinePosition);
                    DrawTabSpaceGuideline(newTabSpace + rulerCtrl.ViewModel.ViewOffset);
                    guidelinePosition = newTabSpace + rulerCtrl.ViewModel.ViewOffset;
                }
            }
        }
        
        /// <summary>
        /// Abandons an indent drag. UpdateRenderData reloads the indent positions from the proxy,
        /// so the markers return to their committed places.
        /// </summary>
        private void rulerCtrl_CancelMoveIndent(object sender, HslChangeIndentEventArgs e)
        {
            if (rulerProxy != null)
            {
                DrawTabSpaceGuideline(guidelinePosition);
            }

            UpdateRenderData();
            rulerCtrl.UpdateStandardTab();
            guidelinePosition = 0;
        }

        /// <summary>
        /// A click on an empty area of the ruler adds a new user tab at the snapped position and
        /// selects it, so the following MoveUserTab and InsertUserTab calls act on that index.
        /// </summary>
        private void rulerCtrl_ClickUserTab(object sender, HslChangeUserTabEventArgs e)
        {
            if (rulerProxy != null)
            {
                if (rulerProxy.IsFocusTextEditor() == false)
                {
                    e.Handled = false;
                    return;
                }

                rulerProxy.SetTabEditing(true);
            }

            var newTabSpace = SnapPosition(e.Position);

            // Converts to a position relative to the object's start. For example, snapped 300,
            // ObjectStart 120 and ViewOffset 0 give 180. In revert state 20 more is subtracted,
            // giving 160.
            double tabPos = newTabSpace - rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset;

            if (rulerCtrl.ViewModel.IsRevertState == true)
            {
                tabPos -= 20;
            }

            DrawTabSpaceGuideline(newTabSpace + rulerCtrl.ViewModel.ViewOffset);
            guidelinePosition = newTabSpace + rulerCtrl.ViewModel.ViewOffset;
            double interval = HslRulerUtil.DeviceToInterval(tabPos, zoom);

            originUserTabPos = tabPos;
            // AddUserTab takes the interval value and returns the new tab's index, which becomes
            // the drag selection.
            selectedUserTabsImage = rulerProxy.AddUserTab((float)interval);

            // The image follows the proxy's current user tab type, read with the overload that
            // takes no index.
            SetUserTabInactiveImage((UserTabType)rulerProxy.GetUserTabType());

            // The list is rebuilt from the proxy so the new tab is shown before render data and
            // marks are refreshed.
            UpdateUserTabList();
            
            UpdateRenderData();
            rulerCtrl.UpdateUserTab();
            rulerCtrl.UpdateStandardTab();
            e.Handled = true;
        }

        /// <summary>
        /// Drop that finishes a user tab drag. The stored guideline is drawn before the early
        /// return, so this happens even when no tab is selected.
        /// </summary>
        private void rulerCtrl_InsertUserTab(object sender, HslChangeUserTabEventArgs e)
        {
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(false);
            }

            DrawTabSpaceGuideline(guidelinePosition);
            
            if (selectedUserTabsImage == -1)
            {
                return;
            }

            rulerCtrl.ViewModel.ModifyUserTabType = UserTabType.None;

            var newTabSpace = SnapPosition(e.Position);

            // Same object-relative conversion and revert-state shift of 20 as in ClickUserTab.
            moveUserTabPos = newTabSpace - rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset;
            
            if (rulerCtrl.ViewModel.IsRevertState == true)
            {
                moveUserTabPos -= 20;
            }

            double tabTargetPos = HslRulerUtil.DeviceToInterval(moveUserTabPos, zoom);
            double tabOriginPos = HslRulerUtil.DeviceToInterval(originUserTabPos, zoom);

            // Target position converted from interval to logical units and then to pixels for
            // SetUserTabPos. The drop position is also passed in interval units to
            // ChangeUserTabSpace.
            double position = Talretec.Controls.CoordinateUtil.DipToPixel(HslRulerUtil.IntervalToLogical(tabTargetPos), true);

            if (rulerProxy != null)
            {
                // Three outcomes while IsAddUserTab is true: the start flag puts the tab at 0; a
                // positive object-relative drop uses the target; a drop at or before the object
                // start keeps the origin. Otherwise the overload with a bool and no position is
                // called.
                if(rulerCtrl.ViewModel.IsAddUserTab == true)
                {
                    rulerProxy.SetUserTabPos(selectedUserTabsImage, (float)position);
                    if (isUserTabStartPos == true)
                    {
                        rulerProxy.ChangeUserTabSpace(0, selectedUserTabsImage, 0x02, rulerCtrl.ViewModel.NormalTabSize);
                        isUserTabStartPos = false;
                    }
                    else if (moveUserTabPos > 0)
                    {
                        rulerProxy.ChangeUserTabSpace((float)tabTargetPos, selectedUserTabsImage, 0x02, rulerCtrl.ViewModel.NormalTabSize);
                    }
                    else
                    {
                        rulerProxy.ChangeUserTabSpace((float)tabOriginPos, selectedUserTabsImage, 0x02, rulerCtrl.ViewModel.NormalTabSize);
                    }
                }
                else
                {
                    rulerProxy.ChangeUserTabSpace(selectedUserTabsImage, 0x02, true, rulerCtrl.ViewModel.NormalTabSize);
                }

                // Reloads the list from the proxy so the view model indices match the proxy again.
                UpdateUserTabList();

                
                rulerCtrl.UpdateUserTab();
                rulerCtrl.UpdateStandardTab();
            }

            // Resets every piece of drag state, including the selection, so a stray move or drop
            // that follows returns early.
            originUserTabPos = 0;
            selectedUserTabsImage = -1;
            moveUserTabPos = 0;
            guidelinePosition = 0;
        }

        /// <summary>
        /// Live user tab drag. It computes the object-relative position, shows or hides the dragged
        /// image depending on IsAddUserTab, and moves the image in the view model.
        /// </summary>
        private void rulerCtrl_MoveUserTab(object sender, HslChangeUserTabEventArgs e)
        {
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(true);
            }

            if (selectedUserTabsImage == -1)
            {
                return;
            }

            var newTabSpace = SnapPosition(e.Position);

            moveUserTabPos = newTabSpace - rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset;

            if (rulerCtrl.ViewModel.IsRevertState == true)
            {
                moveUserTabPos -= 20;
            }

            if (rulerCtrl.ViewModel.IsAddUserTab == false)
            {
                rulerCtrl.HideUserTab(selectedUserTabsImage, true);
            }
            else
            {
                rulerCtrl.HideUserTab(selectedUserTabsImage, false);
            }

            // The guideline is drawn only while IsAddUserTab is true. When the image is hidden, no
            // guideline follows the mouse.
            if (guidelinePosition != newTabSpace && rulerCtrl.ViewModel.IsAddUserTab == true)
            {
                DrawTabSpaceGuideline(guidelinePosition);
                DrawTabSpaceGuideline(newTabSpace + rulerCtrl.ViewModel.ViewOffset);
                guidelinePosition = newTabSpace + rulerCtrl.ViewModel.ViewOffset;
            }
            
            //드래그 중 이미지 이동
            if(rulerCtrl.ViewModel.UserTabs.Count > selectedUserTabsImage)
            {
                HslUserTab hslUserTab = rulerCtrl.ViewModel.UserTabs[selectedUserTabsImage];
                hslUserTab.Position = moveUserTabPos;
                rulerCtrl.ViewModel.UserTabs[selectedUserTabsImage] = hslUserTab;
                rulerCtrl.UpdateModifyUserTab(selectedUserTabsImage);
            }
        }

        /// <summary>
        /// Grabs an existing user tab. Its index and raw event position become the drag origin. The
        /// guideline here adds ObjectStart to the snapped position instead of ViewOffset.
        /// </summary>
        private void rulerCtrl_ClickUserTabImage(object sender, HslChangeUserTabEventArgs e)
        {
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(true);
            }

            selectedUserTabsImage = e.UserTabIndex;

            originUserTabPos = e.Position;

            double position = SnapPosition(e.Position) + rulerCtrl.ViewModel.ObjectStart;

            DrawTabSpaceGuideline(position);
            guidelinePosition = position;
            SetUserTabInactiveImage(e.UserTabType);
            UpdateRenderData();
        }

        /// <summary>
        /// Abandons a user tab drag. It draws the stored guideline once more, reloads the tabs from
        /// the proxy so the moved image goes back, and resets all drag state.
        /// </summary>
        private void rulerCtrl_CancelMoveUserTab(object sender, HslChangeUserTabEventArgs e)
        {
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(true);
            }

            DrawTabSpaceGuideline(guidelinePosition);
            UpdateUserTabList();

            if (rulerCtrl != null)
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
        /// Starts a standard tab interval drag. The minimum size is recomputed first so the clamp
        /// uses the current zoom.
        /// </summary>
        private void rulerCtrl_StartStandardTab(object sender, HslChangeStandardTabEventArgs e)
        {
            minStandardTapDeviceSize = Talretec.Controls.CoordinateUtil.PixelToDip(Util.HslRenderConverter.LogicalToDevice(minStandartTapSize, HslApp.Instance.AppUnit.Dpi, zoom));
          
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(true);

                //기본 눈금을 선택하지 않았을시 return;
                if (e.Index < 0)
                {
                    return;
                }
                
                // The origin includes ObjectStart and ViewOffset, while the guideline position
                // subtracts ViewOffset again. The preview interval starts at the current
                // NormalTabSize.
                moveStandardIndex = e.Index;
                double newTabSpace = SnapPosition(e.Position) + (rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset);
                DrawTabSpaceGuideline(newTabSpace - rulerCtrl.ViewModel.ViewOffset);
                guidelinePosition = newTabSpace - rulerCtrl.ViewModel.ViewOffset;
                originStandardTabPos = newTabSpace;
                rulerCtrl.ViewModel.TabStandardMovePos = rulerCtrl.ViewModel.NormalTabSize;
            }
        }

        /// <summary>
        /// Live standard tab drag. For example, snapped 260, origin 200 and index 3 give (260 -
        /// 200) / 3 = 20, so an interval of 40 previews as 60, raised to the minimum if it falls
        /// below it.
        /// </summary>
        private void rulerCtrl_MoveStandardTab(object sender, HslChangeStandardTabEventArgs e)
        {
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(true);

                var newTabSpace = SnapPosition(e.Position);

                double position = (newTabSpace - originStandardTabPos) / moveStandardIndex;

                rulerCtrl.ViewModel.TabStandardMovePos = rulerCtrl.ViewModel.NormalTabSize + position;
                if (minStandardTapDeviceSize > rulerCtrl.ViewModel.TabStandardMovePos)
                {
                    rulerCtrl.ViewModel.TabStandardMovePos = minStandardTapDeviceSize;
                }
                if (guidelinePosition != newTabSpace)
                {
                    DrawTabSpaceGuideline(guidelinePosition);
                    DrawTabSpaceGuideline(newTabSpace + rulerCtrl.ViewModel.ViewOffset);
                    guidelinePosition = newTabSpace + rulerCtrl.ViewModel.ViewOffset;
                }
            }

            if (rulerCtrl != null)
            {
                rulerCtrl.UpdateStandardMoveTab();
            }
        }

        /// <summary>
        /// Commits the standard interval. The clamped preview is converted from DIPs to pixels and
        /// then to logical units at the current zoom, and passed to ChangeIndentSpaceStep with the
        /// first argument 3.
        /// </summary>
        private void rulerCtrl_ChangeStandardTab(object sender, HslChangeStandardTabEventArgs e)
        {   
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(false);

                var newTabSpace = SnapPosition(e.Position);

                double position = (newTabSpace - originStandardTabPos) / moveStandardIndex;

                rulerCtrl.ViewModel.TabStandardMovePos = rulerCtrl.ViewModel.NormalTabSize + position;
                if (minStandardTapDeviceSize > rulerCtrl.ViewModel.TabStandardMovePos)
                {
                    rulerCtrl.ViewModel.TabStandardMovePos = minStandardTapDeviceSize;
                }

                DrawTabSpaceGuideline(guidelinePosition);

                int logicalSize = Util.HslRenderConverter.DeviceToLogical((int)Talretec.Controls.CoordinateUtil.DipToPixel(rulerCtrl.ViewModel.TabStandardMovePos, true), HslApp.Instance.AppUnit.Dpi, zoom); // 내부는 픽셀단위
                rulerProxy.ChangeIndentSpaceStep(3, logicalSize);
            }

            // Cleared after the commit so a later move without a new start does not reuse the old
            // index.
            guidelinePosition = 0;
            moveStandardIndex = 0;
            
            if (rulerCtrl != null)
            {
                rulerCtrl.UpdateStandardMoveTab();
            }
        }

        /// <summary>
        /// Abandons a standard tab drag. It draws the stored guideline again and redraws the
        /// committed standard marks instead of the preview.
        /// </summary>
        private void rulerCtrl_CancelMoveStandardTab(object sender, HslChangeStandardTabEventArgs e)
        {
            if (rulerProxy != null)
            {
                rulerProxy.SetTabEditing(false);
            }

            DrawTabSpaceGuideline(guidelinePosition);
            guidelinePosition = 0;
            moveStandardIndex = 0;
            if (rulerCtrl != null)
            {
                rulerCtrl.UpdateStandardTab();
            }
        }
        #endregion


        #region Property

        #region IHslRuler Implementation

        public int Type
        {
            get { return type; }
        }

        /// <summary>
        /// The control itself is the view, and UpdateRenderData sets its FlowDirection.
        /// </summary>
        public System.Windows.FrameworkElement View
        {
            get { return rulerCtrl; }
        }

        public void ChangedSkin()
        {
            if (rulerCtrl != null)
            {
                rulerCtrl.ChangedSkin();
            }
        }

        /// <summary>
        /// Takes the zoom as a percentage and page bounds in logical units. The zoom is stored
        /// before UpdateRenderData and UpdateUserTabList, because both convert with it. PageSizeX
        /// is converted at zoom 1, unlike the other values.
        /// </summary>
        public void UpdateRuler(int zoom, int start, int end, int zeroPoint, int dimen, double pageSize, int valueposi)
        {
            if (rulerCtrl == null)
            {
                return;
            }

            //논리픽셀로 환산= 현재배율/100
            this.zoom = zoom / 100.0;

            rulerCtrl.ViewModel.PageSizeX = Talretec.Controls.CoordinateUtil.PixelToDip(Util.HslRenderConverter.LogicalToDevice((int)pageSize, HslApp.Instance.AppUnit.Dpi, 1));

            pageStart = start;
            pageEnd = end;
            zeroPosition = zeroPoint;

            UpdateRenderData();
            rulerCtrl.UpdateInner();

            UpdateUserTabList();
            rulerCtrl.UpdateUserTab();
            rulerCtrl.UpdateStandardTab();
        }

        /// <summary>
        /// Stores the new page start only when its converted value differs from the view model's
        /// PageStart, then refreshes for the scroll position.
        /// </summary>
        public void UpdateRulerPos(int scrollPos, int pageStart)
        {
            if (Talretec.Controls.CoordinateUtil.PixelToDip(Util.HslRenderConverter.LogicalToDevice(pageStart, HslApp.Instance.AppUnit.Dpi, zoom)) != rulerCtrl.ViewModel.PageStart)
            {
                this.pageStart = pageStart;
            }
            UpdateRulerPos(scrollPos);
        }
        /// <summary>
        /// The scroll position stays in pixels. It is compared against ViewOffset after PixelToDip,
        /// and the view is refreshed either way.
        /// </summary>
        public void UpdateRulerPos(int scrollPos)
        {
            if (Talretec.Controls.CoordinateUtil.PixelToDip(scrollPos) != rulerCtrl.ViewModel.ViewOffset)
            {
                viewOffset = scrollPos;
            }

            UpdateRenderData();
            rulerCtrl.UpdateInner();
        }

        /// <summary>
        /// Enters indent editing. The style is used only when both the indent count and the normal
        /// tab size are nonzero. Only the left and right object edges are kept. IsShowUserTab set
        /// here is replaced by UpdateRenderData, which ties it to whether indents can be shown.
        /// </summary>
        public void StartTabSpaceEdit(int style, int left, int top, int right, int bottom, int nTabCount, int nIndentCount, float nNormalTabSize)
        {
            if (nIndentCount != 0 && nNormalTabSize != 0)
            {
                rulerCtrl.ViewModel.RulerStyle = (RulerStyle)style;
            }
            else
            {
                rulerCtrl.ViewModel.RulerStyle = RulerStyle.RulerStyleNone;
            }

            rulerCtrl.ViewModel.EditIndentSpace = true;
            rulerCtrl.ViewModel.IsShowUserTab = true;
            // Example: a size below 182880 is raised to 182880 before it is stored and converted
            // for display.
            if(nNormalTabSize < minStandartTapSize)
            {
                nNormalTabSize = (float)minStandartTapSize;
            }
            normalTabSize = nNormalTabSize;

            objectLeft = left;
            objectRight = right;

            UpdateRenderData();
            UpdateUserTabList();
            

            rulerCtrl.UpdateInner();
            rulerCtrl.UpdateUserTab();
            rulerCtrl.UpdateStandardTab();
        }

        /// <summary>
        /// Does nothing unless indent editing is active. Otherwise it hides the edit markers and
        /// refreshes the geometry.
        /// </summary>
        public void EndTabSpaceEdit()
        {
            if (rulerCtrl.ViewModel.EditIndentSpace == false)
            {
                return;
            }

            rulerCtrl.ViewModel.EditIndentSpace = false;
            rulerCtrl.ViewModel.IsShowUserTab = false;

            UpdateRenderData();
            rulerCtrl.UpdateInner();
        }

        /// <summary>
        /// The position comes in pixels. The cursor is hidden while indent editing is on, or when
        /// the position lies outside the page bounds. It is stored relative to the view offset.
        /// </summary>
        public void UpdateRulerCursor(int pos, bool isShow)
        {
            var position = Talretec.Controls.CoordinateUtil.PixelToDip(pos);

            if (rulerCtrl.ViewModel.EditIndentSpace == true)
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
        /// Updates only the horizontal object edges. Top and bottom are ignored.
        /// </summary>
        public void UpdateTabEditSpace(int left, int top, int right, int bottom)
        {
            objectLeft = left;
            objectRight = right;

            UpdateRenderData();
            rulerCtrl.UpdateInner();
        }

        /// <summary>
        /// The depth argument is not used. Geometry and standard marks are refreshed from the
        /// current state.
        /// </summary>
        public void SetIndentSpaceStep(int nUsedDepth)
        {
            UpdateRenderData();
            if (rulerCtrl != null)
            {
                rulerCtrl.UpdateStandardTab();
            }
        }
        /// <summary>
        /// The count argument is not used. The list is reloaded from the proxy.
        /// </summary>
        public void UpdateUserTabStop(int nTabCount)
        {
            UpdateUserTabList();
            rulerCtrl.UpdateUserTab();
            rulerCtrl.UpdateStandardTab();
        }

        /// <summary>
        /// Clears and rebuilds the tabs in proxy order, so a view model index is the same as a
        /// proxy index. Positions go from logical units to intervals and then to device units at
        /// the current zoom.
        /// </summary>
        public void UpdateUserTabList()
        {
            int tabCount = rulerProxy.GetTabCount();
            rulerCtrl.ViewModel.UserTabs.Clear();
            for (int n = 0; n < tabCount; ++n)
            {
                UserTabType userType = (UserTabType)rulerProxy.GetUserTabType(n);
                double position = HslRulerUtil.IntervalToDevice(HslRulerUtil.LogicalToInterval(rulerProxy.GetUserTabPos(n)), zoom);
                rulerCtrl.ViewModel.AddUserTab(userType, position);
            }
        }

        public bool CancelEditing()
        {
            bool ret = rulerCtrl.CancelEditing();
            
            return ret;
        }

        /// <summary>
        /// Only stores the flag. Mirroring and the shift of 20 take effect on the next
        /// UpdateRenderData or drag event.
        /// </summary>
        public void UpdateRevertState(bool isRevert)
        {
            rulerCtrl.ViewModel.IsRevertState = isRevert;
        }
        #endregion
        #endregion
        

        private void RegisterEvent()
        {
            if (rulerCtrl != null)
            {
                rulerCtrl.StartMoveIndent += rulerCtrl_StartMoveIndent;
                rulerCtrl.ChangeIndent += rulerCtrl_ChangeIndent;
                rulerCtrl.MouseMoveIndent += rulerCtrl_MouseMoveIndent;
                rulerCtrl.CancelMoveIndent += rulerCtrl_CancelMoveIndent;

                rulerCtrl.InsertUserTab += rulerCtrl_InsertUserTab;
                rulerCtrl.ClickUserTab += rulerCtrl_ClickUserTab;
                rulerCtrl.MoveUserTab += rulerCtrl_MoveUserTab;
                rulerCtrl.ClickUserTabImage += rulerCtrl_ClickUserTabImage;
                rulerCtrl.CancelMoveUserTab += rulerCtrl_CancelMoveUserTab;

                rulerCtrl.StartStandardTab += rulerCtrl_StartStandardTab;
                rulerCtrl.ChangeStandardTab += rulerCtrl_ChangeStandardTab;
                rulerCtrl.MoveStandardTab += rulerCtrl_MoveStandardTab;
                rulerCtrl.CancelMoveStandardTab += rulerCtrl_CancelMoveStandardTab;
            }
        }

        private void UnregisterEvent()
        {
            if (rulerCtrl != null)
            {
                rulerCtrl.StartMoveIndent -= rulerCtrl_StartMoveIndent;
                rulerCtrl.ChangeIndent -= rulerCtrl_ChangeIndent;
                rulerCtrl.MouseMoveIndent -= rulerCtrl_MouseMoveIndent;
                rulerCtrl.CancelMoveIndent -= rulerCtrl_CancelMoveIndent;
                rulerCtrl.InsertUserTab -= rulerCtrl_InsertUserTab;
                rulerCtrl.ClickUserTab -= rulerCtrl_ClickUserTab;
                rulerCtrl.MoveUserTab -= rulerCtrl_MoveUserTab;
                rulerCtrl.ClickUserTabImage -= rulerCtrl_ClickUserTabImage;
                rulerCtrl.CancelMoveUserTab -= rulerCtrl_CancelMoveUserTab;

                rulerCtrl.StartStandardTab -= rulerCtrl_StartStandardTab;
                rulerCtrl.ChangeStandardTab -= rulerCtrl_ChangeStandardTab;
                rulerCtrl.MoveStandardTab -= rulerCtrl_MoveStandardTab;
                rulerCtrl.CancelMoveStandardTab -= rulerCtrl_CancelMoveStandardTab;
            }
        }

        /// <summary>
        /// Recomputes all ruler geometry. Each logical value is converted to device units at the
        /// current zoom, then to DIPs, and truncated to int. The scroll offset is converted from
        /// pixels only.
        /// </summary>
        private void UpdateRenderData()
        {
            int objectStart = (int)Talretec.Controls.CoordinateUtil.PixelToDip(Util.HslRenderConverter.LogicalToDevice(objectLeft, HslApp.Instance.AppUnit.Dpi, zoom));
            int objectEnd = (int)Talretec.Controls.CoordinateUtil.PixelToDip(Util.HslRenderConverter.LogicalToDevice(objectRight, HslApp.Instance.AppUnit.Dpi, zoom));
            int pageStart = (int)Talretec.Controls.CoordinateUtil.PixelToDip(Util.HslRenderConverter.LogicalToDevice(this.pageStart, HslApp.Instance.AppUnit.Dpi, zoom));
            int pageEnd = (int)Talretec.Controls.CoordinateUtil.PixelToDip(Util.HslRenderConverter.LogicalToDevice(this.pageEnd, HslApp.Instance.AppUnit.Dpi, zoom));
            int zeroOffset = (int)Talretec.Controls.CoordinateUtil.PixelToDip(Util.HslRenderConverter.LogicalToDevice(this.zeroPosition, HslApp.Instance.AppUnit.Dpi, zoom));
            int viewOffset = (int)Talretec.Controls.CoordinateUtil.PixelToDip(this.viewOffset);
            var normalTabSize = (int)Talretec.Controls.CoordinateUtil.PixelToDip(Util.HslRenderConverter.LogicalToDevice((int)this.normalTabSize, HslApp.Instance.AppUnit.Dpi, zoom));

            rulerCtrl.ViewModel.ViewOffset = viewOffset;

            // Example: zeroOffset 150 and pageStart 100 give 50 when scrolled. With viewOffset -30
            // the else branch gives 150 - 100 + 30 = 80.
            if (viewOffset > 0)
            {
                rulerCtrl.ViewModel.ZeroPosition = zeroOffset - pageStart;
            }
            else
            {
                rulerCtrl.ViewModel.ZeroPosition = zeroOffset - pageStart - viewOffset;
            }

            rulerCtrl.ViewModel.PageStart = pageStart;
            rulerCtrl.ViewModel.PageEnd = pageEnd;
            rulerCtrl.ViewModel.PageSize = pageEnd - pageStart;
            rulerCtrl.ViewModel.ObjectSize = objectEnd - objectStart;

            // In revert state the object zero is taken from its right edge and the control flows
            // right-to-left. Otherwise the zero is the left edge. Object start and end are
            // absolute, offset by the page start.
            if (rulerCtrl.ViewModel.IsRevertState == true)
            {
                rulerCtrl.ViewModel.UserTabCount = rulerCtrl.ViewModel.UserTabs.Count;
                rulerCtrl.ViewModel.IsVerticalTextBox = true;
                rulerCtrl.ViewModel.ObjectStart = pageStart + objectStart;
                rulerCtrl.ViewModel.ObjectEnd = pageStart + objectEnd;
                rulerCtrl.ViewModel.ObjectZeroPosition = objectEnd;
                this.View.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
            else
            {
                rulerCtrl.ViewModel.UserTabCount = rulerCtrl.ViewModel.UserTabs.Count;
                rulerCtrl.ViewModel.IsVerticalTextBox = false;
                rulerCtrl.ViewModel.ObjectStart = pageStart + objectStart;
                rulerCtrl.ViewModel.ObjectEnd = pageStart + objectEnd;
                rulerCtrl.ViewModel.ObjectZeroPosition = objectStart;
                this.View.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            }

            rulerCtrl.ViewModel.NormalTabSize = normalTabSize;


            bool isShowIndent = false;

            // Indent markers appear only while editing, when the proxy reports the content
            // editable and a line start is available. Otherwise both indents and user tabs are
            // hidden.
            if (rulerCtrl.ViewModel.EditIndentSpace == true && rulerProxy.IsEditable())
            {
                var posStart = rulerProxy.GetLineStartPos();
                if (posStart != null)
                {
                    isShowIndent = true;
                    var firstLinePos = HslRulerUtil.IntervalToLogical(posStart.FirstLine);
                    var otherLinePos = HslRulerUtil.IntervalToLogical(posStart.OtherLine);
                    var offsetPos = rulerCtrl.ViewModel.ObjectStart - viewOffset;
                    double positionHelp = 0;

                    if (rulerCtrl.ViewModel.IsRevertState == true)
                    {
                        positionHelp = 20;
                    }

                    // Marker position is the indent converted from logical to device units, plus
                    // ObjectStart minus the offset, plus 20 in revert state.
                    rulerCtrl.ViewModel.SpaceIndentPos = Util.HslRenderConverter.LogicalToDevice(firstLinePos, HslApp.Instance.AppUnit.Dpi, zoom) + positionHelp + offsetPos;
                    rulerCtrl.ViewModel.TabIndentPos = Util.HslRenderConverter.LogicalToDevice(otherLinePos, HslApp.Instance.AppUnit.Dpi, zoom) + positionHelp + offsetPos;

                    rulerCtrl.ViewModel.UserTabPos = originUserTabPos;
                }
            }

            rulerCtrl.ViewModel.IsShowIndent = isShowIndent;
            rulerCtrl.ViewModel.IsShowUserTab = isShowIndent;
        }

        /// <summary>
        /// Sends the guideline to the proxy as an absolute position and as an object-relative
        /// position, both in pixels. In revert state the position is first mirrored across the
        /// page: PageStart 100, PageEnd 700 and position 300 give 520.
        /// </summary>
        private void DrawTabSpaceGuideline(double newTabSpace)
        {
            if (rulerProxy != null)
            {
                double objectStart = rulerCtrl.ViewModel.ObjectStart;
                if (rulerCtrl.ViewModel.IsRevertState == true)
                {
                    newTabSpace = rulerCtrl.ViewModel.PageEnd - newTabSpace + rulerCtrl.ViewModel.PageStart + 20;

                }
                double spaceHelp = newTabSpace - objectStart;
                rulerProxy.DrawTabSpaceGuide((float)Talretec.Controls.CoordinateUtil.DipToPixel(newTabSpace, true), (float)Talretec.Controls.CoordinateUtil.DipToPixel(spaceHelp, true));
            }
        }

        /// <summary>
        /// Snaps a device position to whole ruler intervals. Holding either Ctrl key returns the
        /// position unchanged.
        /// </summary>
        private double SnapPosition(double position)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))   // 스냅기능을 끕니다.
            {
                return position;
            }

            var unitInterval = HslRulerUtil.IntervalToLogical(1);
            var value = Util.HslRenderConverter.DeviceToLogical((int)position, HslApp.Instance.AppUnit.Dpi, zoom);
            // snap counts whole intervals. It goes up by one when the remainder is more than half
            // an interval, so a position exactly halfway is not moved up.
            var snap = value / unitInterval;
            if (value % unitInterval > unitInterval / 2)
            {
                ++snap;
            }

            return HslRulerUtil.IntervalToDevice(snap, zoom);
        }

        /// <summary>
        /// Commits an indent. The position is made object-relative in interval units; in revert
        /// state 20 is removed first. First and Hanging send this absolute value. Left sends only
        /// its difference from the current hanging marker, using the position before the revert
        /// shift.
        /// </summary>
        private void SetIndentPosition(Hsl.Controls.ViewModel.IndentType type, double position)
        {
            if (rulerCtrl.ViewModel.IsRevertState == true)
            {
                position -= 20;
            }

            var valueDevice = position - rulerCtrl.ViewModel.ObjectStart + rulerCtrl.ViewModel.ViewOffset;
            double newTabSpace = HslRulerUtil.DeviceToInterval(valueDevice, zoom);
            switch (type)
            {
                case Hsl.Controls.ViewModel.IndentType.First:
                case Hsl.Controls.ViewModel.IndentType.Hanging:
                    rulerProxy.SetGridPoint((int)type, (float)newTabSpace);
                    break;
                case Hsl.Controls.ViewModel.IndentType.Left:
                    {
                        var diff = GetDiffPosition(type, rulerCtrl.ViewModel.IsRevertState == true ? position + 20 : position);
                        var indentDiff = HslRulerUtil.DeviceToInterval(diff, zoom);

                        rulerProxy.SetGridPoint((int)type, (float)indentDiff);
                    }

                    break;
            }
        }

        /// <summary>
        /// Distance from the committed marker for each indent type, and 0 for any other type.
        /// SetIndentPosition calls it only for Left.
        /// </summary>
        private double GetDiffPosition(Hsl.Controls.ViewModel.IndentType type, double position)
        {
            switch (type)
            {
                case Hsl.Controls.ViewModel.IndentType.First:
                    {
                        return position - rulerCtrl.ViewModel.SpaceIndentPos;
                    }
                case Hsl.Controls.ViewModel.IndentType.Hanging:
                    {
                        return position - rulerCtrl.ViewModel.TabIndentPos;
                    }
                case Hsl.Controls.ViewModel.IndentType.Left:
                    {
                        return position - rulerCtrl.ViewModel.TabIndentPos;
                    }
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Updates the preview markers only; nothing is committed. Left moves both markers and
        /// keeps their gap. With TabIndentPos 100, SpaceIndentPos 80 and position 130, the
        /// difference is 30, so the first-line preview goes to 110 and the hanging preview to 130.
        /// </summary>
        private void SetIndentMovePosition(Hsl.Controls.ViewModel.IndentType type, double position)
        {
            switch (type)
            {
                case Hsl.Controls.ViewModel.IndentType.First:
                    {
                        rulerCtrl.ViewModel.SpaceIndentMovePos = position;
                        break;
                    }
                case Hsl.Controls.ViewModel.IndentType.Hanging: 
                    {
                        rulerCtrl.ViewModel.TabIndentMovePos = position;
                        break;
                    }
                case Hsl.Controls.ViewModel.IndentType.Left: 
                    {
                        var diff = position - rulerCtrl.ViewModel.TabIndentPos;
                        rulerCtrl.ViewModel.SpaceIndentMovePos = rulerCtrl.ViewModel.SpaceIndentPos + diff;

                        rulerCtrl.ViewModel.TabIndentMovePos = position;
                        break;
                    }
            }
        }

        /// <summary>
        /// Picks the inactive image for the four known tab types. Any other value keeps the
        /// previous image but still becomes ModifyUserTabType.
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
    }
}
