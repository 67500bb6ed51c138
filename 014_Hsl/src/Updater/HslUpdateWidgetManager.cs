using Talretec.Controls.Widgets;
using Hsl;
using HslAppModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hsl.Updater
{
    /// <summary>
    /// HslUpdateWidgetManager 클래스
    /// </summary>
    /// <remarks>
    /// 컨트롤들을 정해진 규칙으로 업데이트하기 위해 사용합니다.
    /// </remarks>
    internal class HslUpdateWidgetManager : IDisposable
    {
        /// <summary>
        /// 업데이트 컨트롤 종류
        /// </summary>
        public enum CtrlType
        {
            /// <summary>
            /// 기본값
            /// </summary>
            None = 0,
            /// <summary>
            /// 컬러 테마(CurrentTheme)를 설정하는 컨트롤
            /// </summary>
            CurrentTheme = 1,
            /// <summary>
            /// 사용자 테마(UserTheme)를 설정하는 컨트롤
            /// </summary>
            UserTheme = 2,
            /// <summary>
            /// 테마 글꼴(ThemeFont)를 설정하는 컨트롤
            /// </summary>
            ThemeFont = 3,
            /// <summary>
            /// 테마 색(ThemeColor)를 설정하는 컨트롤
            /// </summary>
            ThemeColor = 4,
            /// <summary>
            /// 기본 테마(DefaultTheme)를 설정하는 컨트롤
            /// </summary>
            DefalutTheme = 5,
        }

        /// <summary>
        /// 인스턴스 생성이나 파괴에 관련된 데이터
        /// </summary>
        private static HslUpdateWidgetManager s_Instance = null;

        /// <summary>
        /// 컬러 테마(CurrentTheme)를 설정하는 컨트롤들
        /// </summary>
        private List<Widget> currentThemeCtrls = new List<Widget>();

        /// <summary>
        /// 사용자  테마(UserTheme)를 설정하는 컨트롤들
        /// </summary>
        private List<Widget> userThemeCtrls = new List<Widget>();

        /// <summary>
        /// 테마 글꼴(ThemeFont)를 설정하는 컨트롤들
        /// </summary>
        private List<Widget> themeFontCtrls = new List<Widget>();

        /// <summary>
        /// 테마 색(ThemeColor) 설정하는 컨트롤들
        /// </summary>
        private List<Widget> themeColorCtrls = new List<Widget>();

        /// <summary>
        /// 기본 테마(DefaultTheme)를 설정하는 컨트롤들
        /// </summary>
        private List<Widget> defaultThemeCtrls = new List<Widget>();

        /// <summary>
        /// 파괴될 때 사용하는 데이터
        /// </summary>
        private bool disposed;

        #region 프로퍼티
        /// <summary>
        /// 인스턴스를 조회하거나 설정합니다.
        /// </summary>
        /// <returns>있을 경우 인스턴스, 없으면 null</returns>
        public static HslUpdateWidgetManager Instance
        {
            // Created lazily on first read without locking, so it is meant to be touched from the
            // UI thread only; two threads reading it at once could each build an instance.
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HslUpdateWidgetManager();
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// 테마 컬러의 그룹 인덱스를 조회하거나 설정합니다.
        /// </summary>
        /// <returns>스타일 워크시트에 접근하기 위한 인덱스</returns>
        public int ThemeGroupIndex
        {
            get;
            set;
        }

        /// <summary>
        /// 테마 컬러의 항목 인덱스를 조회하거나 설정합니다.
        /// </summary>
        /// <returns>스타일 워크시트에 접근하기 위한 인덱스</returns>
        public int ThemeItemIndex
        {
            get;
            set;
        }

        /// <summary>
        /// 번역을 사용하기 위한 기능을 조회하거나 설정합니다.
        /// </summary>
        /// <returns>있으면 번역 기능, 없으면 null</returns>
        public HslAppModule.TranslateData TranslateData
        {
            get;
            set;
        }
        #endregion

        #region 생성자
        /// <summary>
        /// 초기화가 필요할 경우 사용됩니다.
        /// </summary>
        public HslUpdateWidgetManager()
        {
            // -1 marks that no theme group has been chosen yet; callers that index a style sheet
            // with it must check for this first.
            this.ThemeGroupIndex = -1;
            // -1 marks that no theme item has been chosen yet, matching the group index default.
            this.ThemeItemIndex = -1;
        }
        #endregion

        #region 함수

        /// <summary>
        /// 메모리를 해제합니다.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 메모리를 해제합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스의 메모리 해제 여부</param>
        private void Dispose(bool disposing)
        {
            // Guards against a second Dispose call, which would otherwise clear lists that are
            // already null.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Each list is cleared and then nulled, so any Add, Clear or Contains call
                    // after Dispose throws NullReferenceException instead of silently holding
                    // widgets.
                    if (this.currentThemeCtrls != null)
                    {
                        this.currentThemeCtrls.Clear();
                        this.currentThemeCtrls = null;
                    }

                    if (this.userThemeCtrls != null)
                    {
                        this.userThemeCtrls.Clear();
                        this.userThemeCtrls = null;
                    }

                    if (this.themeFontCtrls != null)
                    {
                        this.themeFontCtrls.Clear();
                        this.themeFontCtrls = null;
                    }

                    if (this.themeColorCtrls != null)
                    {
                        this.themeColorCtrls.Clear();
                        this.themeColorCtrls = null;
                    }

                    // 번역 데이터는 생성하지 않으며, 참조로만 사용하기 때문에 재사용을 위해 값만 제거 합니다.
                    this.TranslateData = null;
                }

                // Set even when disposing is false, so a later Dispose(true) will not release the
                // lists.
                this.disposed = true;
            }
        }

        /// <summary>
        /// CtrlType에 따라 관리하는 컨트롤에 컨트롤을 추가합니다.
        /// </summary>
        /// <param name="widget">업데이트를 실행할 컨트롤</param>
        /// <param name="type">컨트롤 종류</param>
        public void AddCtrl(Widget widget, CtrlType type)
        {
            // Unknown types, including None, fall through and nothing is added.
            switch (type)
            {
                case CtrlType.CurrentTheme: this.AddCurrentTheme(widget);
                    break;
                case CtrlType.UserTheme: this.AddUserTheme(widget);
                    break;
                case CtrlType.ThemeFont: this.AddThemeFont(widget);
                    break;
                case CtrlType.ThemeColor: this.AddThemeColor(widget);
                    break;
                case CtrlType.DefalutTheme: this.AddDefaultTheme(widget);
                    break;
            }
        }

        /// <summary>
        /// CtrlType에 따라 관리하는 컨트롤을 모두 제거합니다.
        /// </summary>
        /// <param name="type">컨트롤 종류</param>
        public void ClearCtrl(CtrlType type)
        {
            // None and unknown types clear nothing.
            switch(type)
            {
                case CtrlType.CurrentTheme: this.ClearCurrentTheme();
                    break;
                case CtrlType.UserTheme: this.ClearUserTheme();
                    break;
                case CtrlType.ThemeFont: this.ClearThemeFont();
                    break;
                case CtrlType.ThemeColor: this.ClearThemeColor();
                    break;
                case CtrlType.DefalutTheme: this.ClearDefaultTheme();
                    break;
            }
        }

        /// <summary>
        /// CtrlType에 따라 관리하는 컨트롤에 해당 컨트롤이 있는지를 확인합니다.
        /// </summary>
        /// <param name="widget">확인할 컨트롤</param>
        /// <param name="type">컨트롤의 종류</param>
        /// <returns>컨트롤이 있으면 true, 없으면 false</returns>
        public bool IsContainCtrl(Widget widget, CtrlType type)
        {
            // Stays false for None or an unknown type, so those never report a widget as
            // contained.
            bool isContain = false;
            switch (type)
            {
                case CtrlType.CurrentTheme: isContain = this.IsContainCurrentTheme(widget);
                    break;
                case CtrlType.UserTheme: isContain = this.IsContainUserTheme(widget);
                    break;
                case CtrlType.ThemeFont: isContain = this.IsContainThemeFont(widget);
                    break;
                case CtrlType.ThemeColor: isContain = this.IsContainThemeColor(widget);
                    break;
                case CtrlType.DefalutTheme: isContain = this.IsContainDefaultTheme(widget);
                    break;
            }

            return isContain;
        }

        /// <summary>
        /// 컬러 테마(CurrentTheme)를 설정하는 컨트롤 리스트에 컨트롤을 추가합니다.
        /// </summary>
        /// <param name="widget">현재 테마를 설정하는 컨트롤</param>
        private void AddCurrentTheme(Widget widget)
        {
            // Lists keep each widget at most once; a duplicate add is ignored. Contains uses the
            // widget's equality, which is reference equality unless Widget overrides it.
            if (!this.IsContainCurrentTheme(widget))
            {
                this.currentThemeCtrls.Add(widget);
            }
        }

        /// <summary>
        /// 사용자 테마(UserTheme)를 설정하는 컨트롤 리스트에 컨트롤을 추가합니다.
        /// </summary>
        /// <param name="widget">사용자 테마를 설정하는 컨트롤</param>
        private void AddUserTheme(Widget widget)
        {
            if (!this.IsContainUserTheme(widget))
            {
                this.userThemeCtrls.Add(widget);
            }
        }

        /// <summary>
        /// 테마 글꼴(ThemeFont)를 설정하는 컨트롤 리스트에 컨트롤을 추가합니다.
        /// </summary>
        /// <param name="widget">테마 글꼴을 설정하는 컨트롤</param>
        private void AddThemeFont(Widget widget)
        {
            if (!this.IsContainThemeFont(widget))
            {
                this.themeFontCtrls.Add(widget);
            }
        }

        /// <summary>
        /// 테마 색(ThemeColor) 설정하는 컨트롤 리스트에 컨트롤을 추가합니다.
        /// </summary>
        /// <param name="widget">테마 색을 설정하는 컨트롤</param>
        private void AddThemeColor(Widget widget)
        {
            if (!this.IsContainThemeColor(widget))
            {
                this.themeColorCtrls.Add(widget);
            }
        }

        /// <summary>
        /// 기본 테마(DefaultTheme)를 설정하는 컨트롤들에 컨트롤을 추가합니다.
        /// </summary>
        /// <param name="widget">기본 테마를 설정하는 컨트롤</param>
        private void AddDefaultTheme(Widget widget)
        {
            if (!this.IsContainDefaultTheme(widget))
            {
                this.defaultThemeCtrls.Add(widget);
            }
        }

        /// <summary>
        /// 컬러 테마(CurrentTheme)을 설정하는 컨트롤 리스트를 모두 제거합니다.
        /// </summary>
        private void ClearCurrentTheme()
        {
            this.currentThemeCtrls.Clear();
        }

        /// <summary>
        /// 사용자 테마(UserTheme)를 설정하는 컨트롤 리스트를 모두 제거합니다.
        /// </summary>
        private void ClearUserTheme()
        {
            this.userThemeCtrls.Clear();
        }

        /// <summary>
        /// 테마 글꼴(ThemeFont)를 설정하는 컨트롤 리스트를 모두 제거합니다.
        /// </summary>
        private void ClearThemeFont()
        {
            this.themeFontCtrls.Clear();
        }

        /// <summary>
        /// 테마 색(ThemeColor) 설정하는 컨트롤 리스트를 모두 제거합니다.
        /// </summary>
        private void ClearThemeColor()
        {
            this.themeColorCtrls.Clear();
        }

        /// <summary>
        /// 기본 테마(DefaultTheme)를 설정하는 컨트롤들을 모두 제거합니다.
        /// </summary>
        private void ClearDefaultTheme()
        {
            this.defaultThemeCtrls.Clear();
        }

        /// <summary>
        /// 컬러 테마(CurrentTheme)을 설정하는 컨트롤 리스트에 해당 컨트롤이 있는지를 확인합니다.
        /// </summary>
        /// <param name="widget">확인할 컨트롤</param>
        /// <returns>컨트롤이 있으면 true, 없으면 false</returns>
        private bool IsContainCurrentTheme(Widget widget)
        {
            // Contains on a list with a null entry allows a null widget to be added once, because
            // the check passes before the first add.
            return this.currentThemeCtrls.Contains(widget);
        }

        /// <summary>
        /// 사용자 테마(UserTheme)를 설정하는 컨트롤 리스트에 해당 컨트롤이 있는지를 확인합니다.
        /// </summary>
        /// <param name="widget">확인할 컨트롤</param>
        /// <returns>컨트롤이 있으면 true, 없으면 false</returns>
        private bool IsContainUserTheme(Widget widget)
        {
            return this.userThemeCtrls.Contains(widget);
        }

        /// <summary>
        /// 테마 글꼴(ThemeFont)를 설정하는 컨트롤 리스트에 해당 컨트롤이 있는지를 확인합니다.
        /// </summary>
        /// <param name="widget">확인할 컨트롤</param>
        /// <returns>컨트롤이 있으면 true, 없으면 false</returns>
        private bool IsContainThemeFont(Widget widget)
        {
            return this.themeFontCtrls.Contains(widget);
        }

        /// <summary>
        /// 테마 색(ThemeColor) 설정하는 컨트롤 리스트에 해당 컨트롤이 있는지를 확인합니다.
        /// </summary>
        /// <param name="widget">확인할 컨트롤</param>
        /// <returns>컨트롤이 있으면 true, 없으면 false</returns>
        private bool IsContainThemeColor(Widget widget)
        {
            return this.themeColorCtrls.Contains(widget);
        }

        /// <summary>
        /// 기본 테마(DefaultTheme)를 설정하는 컨트롤들에 해당 컨트롤이 있는지를 확인합니다.
        /// </summary>
        /// <param name="widget">확인할 컨트롤</param>
        /// <returns>컨트롤이 있으면 true, 없으면 false</returns>
        private bool IsContainDefaultTheme(Widget widget)
        {
            return this.defaultThemeCtrls.Contains(widget);
        }
        #endregion
    }
}
