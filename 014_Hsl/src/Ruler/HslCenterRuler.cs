/*
 * Shows a small ruler control that lets the user cycle through the current user tab type while tab
 * spacing is being edited. The constructor creates the control hidden, along with a proxy bound to
 * the view proxy and region type. StartTabSpaceEdit copies the proxy's current tab type into the
 * control's view model and shows the control only for the four user tab kinds, and EndTabSpaceEdit
 * hides it again. Each left click advances the tab type and writes it back through the proxy.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Hsl.Controls.Widget;
using HslAppModule;
using Talretec.Foundation.Interface;

namespace Hsl.Ruler
{
    /// <summary>
    /// HslCenterRuler 类
    /// </summary>
    public class HslCenterRuler : IHslRuler, IDisposable
    {
        /// <summary>
        /// The declaration order fixes the values No=0 through UserPoint=5. They are cast to and
        /// from the view model's int, and the click handler relies on this order when it adds one.
        /// </summary>
        public enum TabType
        {
            No,
            Standard,
            UserLeft,
            UserCenter,
            UserRight,
            UserPoint
        };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="viewProxy"></param>
        /// <param name="type"></param>
        public HslCenterRuler(HslViewProxy viewProxy, int type)
        {
            m_Type = type;
            rulerCtrl = new HslCenterRulerCtrl();
            rulerProxy = new HslRulerProxy(viewProxy, type);
            // Starts hidden. Only StartTabSpaceEdit makes it visible.
            rulerCtrl.Visibility = Visibility.Hidden;
            rulerCtrl.MouseLeftButtonDownEventHandler += new MouseButtonEventHandler(rulerCtrl_MouseLeftButtonDownEventHandler);       
        }

        #region IDisposable Members

        // Flag: Has Dispose already been called?
        bool disposed = false;

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources
            Dispose(true);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">是否释放管理资源</param>
        private void Dispose(bool disposing)
        {
            // Any call after the first returns at once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // The click handler is removed before the control is disposed and dropped.
                rulerCtrl.MouseLeftButtonDownEventHandler -= new MouseButtonEventHandler(rulerCtrl_MouseLeftButtonDownEventHandler);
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

        /// <summary>
        /// Region type given at construction and also passed to the proxy. It is exposed read-only
        /// through Type.
        /// </summary>
        private int m_Type;
        /// <summary>
        /// 标尺区域
        /// </summary>
        public int Type
        {
            get { return m_Type; }
        }

        private HslCenterRulerCtrl rulerCtrl = null;
        /// <summary>
        /// 标尺的View元素
        /// </summary>
        public FrameworkElement View
        {
            get
            {
                return rulerCtrl;
            }
        }

        private HslRulerProxy rulerProxy = null;

        #region IHslRuler 成员
        public void ChangedSkin()
        {

        }

        public void UpdateRuler(int zoom, int start, int end, int zeroPoint, int dimen, double pageSize, int valueposi)
        {
        }

        public void UpdateRulerPos(int scrollPos, int pageStart)
        {
        }

        public void UpdateRulerPos(int scrollPos)
        {
        }

        public void StartTabSpaceEdit(int style, int left, int top, int right, int bottom, int nTabCount, int nIndentCount, float nNormalTabSize)
        {
            // The type is copied into the view model first so the control displays it. For No or
            // Standard, the visibility is left unchanged.
            rulerCtrl.ViewModel.UserTabType = rulerProxy.GetCurrentTabType();
            if (rulerCtrl.ViewModel.UserTabType == (int)TabType.UserLeft || 
                rulerCtrl.ViewModel.UserTabType == (int)TabType.UserCenter ||
                rulerCtrl.ViewModel.UserTabType == (int)TabType.UserRight ||
                rulerCtrl.ViewModel.UserTabType == (int)TabType.UserPoint)
            {
                rulerCtrl.Visibility = Visibility.Visible;
            }
        }

        public void EndTabSpaceEdit()
        {
            rulerCtrl.Visibility = Visibility.Hidden;
        }

        public void UpdateRulerCursor(int pos, bool isShow)
        {
        }

        public void UpdateTabEditSpace(int left, int top, int right, int bottom)
        {

        }

        public void SetIndentSpaceStep(int nUsedDepth)
        {

        }

        public void UpdateUserTabStop(int nTabCount)
        {

        }

        public bool CancelEditing()
        {
            // Always reports that there was nothing to cancel.
            return false;
        }

        public void UpdateRevertState(bool isRevert)
        {

        }

        #endregion

        private void rulerCtrl_MouseLeftButtonDownEventHandler(object sender, MouseButtonEventArgs e)   
        {
            // Cycles UserLeft(2) → UserCenter(3) → UserRight(4) → UserPoint(5) and back to
            // UserLeft. From No(0) or Standard(1), adding one gives Standard or UserLeft.
            TabType tabType = (TabType)rulerCtrl.ViewModel.UserTabType;
            if (tabType == TabType.UserPoint)
            {
                tabType = TabType.UserLeft;
            }
            else
            {
                tabType = tabType+1;
            }
            rulerCtrl.ViewModel.UserTabType = (int)tabType;  
            // Stored through the proxy, so the next StartTabSpaceEdit reads the same type back.
            rulerProxy.SetCurrentTabType(rulerCtrl.ViewModel.UserTabType);
        }
    }
}
