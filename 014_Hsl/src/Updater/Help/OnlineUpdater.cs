/*
 * Updaters that show or hide Help entries by framework option. Three of them implement
 * IOptionalVisibility: IsVisible decides from the options, and OnVisible turns that answer into
 * Collapsed or Visible on each visibility pass. The online service entry hides only on
 * DisableOnlineService, while the Q&A and feedback entries also hide on TalroTo. The open-source
 * license entry works the other way round: it is collapsed by default and shown only for one
 * PrivateLabel value.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;

namespace Hsl.Updater.Help
{
    //====================================================================
    // IDC_H_Online
    // 온라인서비스
    internal class OnlineUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility 멤버

        /// <summary>
        /// Returns false only when DisableOnlineService is set, and true otherwise.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            var engine = widget.Engine;
            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both states are set explicitly, so a change of the option in either direction shows on
        /// the next pass.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (!IsVisible(widget))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
        }
        #endregion


    }//class

    //====================================================================
    // IDC_H_WebQnADlg
    // 궁금한점 문의드립니다.
    internal class WebQnADlgUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility 멤버

        /// <summary>
        /// Hidden when either the "TalroTo" or the "DisableOnlineService" option is on.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            var engine = widget.Engine;
            if (engine.Framework.IsOption("TalroTo") ||
                engine.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the same collapse or show mapping as the online entry, driven by the two-option
        /// rule above.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (!IsVisible(widget))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
        }
        #endregion
    }//class

    //====================================================================
    // IDC_H_FeedBackDlg
    // 개선요청
    internal class UserFeedbackDlgUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility 멤버

        /// <summary>
        /// Hidden when either the "TalroTo" or the "DisableOnlineService" option is on.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            var engine = widget.Engine;
            if (engine.Framework.IsOption("TalroTo") ||
                engine.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the same collapse or show mapping, driven by the two-option rule above.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (!IsVisible(widget))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
        }

        #endregion
    }//class

    //====================================================================
    // IDC_H_QosOpenSources
    // 오픈소스 라이선스
    // PrivateLabel 옵션으로 원본 버튼 가리기.
    internal class MypageMelteVanActor : HslUpdater
    {
        /// <summary>
        /// Starts from Collapsed and switches to Visible only when PrivateLabel is set and
        /// GetOption returns 2. For example, a PrivateLabel value of 1 keeps the entry hidden, as
        /// does an absent option.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            var Visible = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            if (widget.Engine.Framework.IsOption("PrivateLabel") && widget.Engine.Framework.GetOption("PrivateLabel") == 2)
            {
                Visible = AttrType.Visibility.Visible;
            }
            widget.Visibility = Visible;
        }
    }//class
}
