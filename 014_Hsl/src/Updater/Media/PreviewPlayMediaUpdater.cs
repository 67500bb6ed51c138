using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Updater.Media
{
    /// <summary>
    /// 미리보기창의 재생버튼 업데이트해주는 클래스
    /// </summary>
    class PreviewPlayMediaUpdater : HslUpdater
    {
        /// <summary>
        /// 미리보기창의 재생버튼 업데이트해주는 함수
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Only Button widgets are handled; a missing frame or helper leaves the current
            // visibility unchanged.
            Button btn = widget as Button;
            if (btn == null)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;
            // Play and pause buttons use opposite tests on IsPlayMedia, so exactly one of the pair
            // shows at a time.
            if (helper.IsPlayMedia())
            {
                btn.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                btn.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    /// <summary>
    /// 미리보기창의 멈춤버튼 업데이트해주는 클래스
    /// </summary>
    class PreviewPauseMediaUpdater : HslUpdater
    {
        /// <summary>
        /// 미리보기창의 멈춤버튼 업데이트해주는 함수
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button btn = widget as Button;
            if (btn == null)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;
            // Mirror of the play button: shown only while media is playing.
            if (!helper.IsPlayMedia())
            {
                btn.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                btn.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    /// <summary>
    /// 볼륨 작음버튼 업데이트해주는 클래스
    /// </summary>
    class VolumeLowUpdater : HslCheckableUpdater
    {
    }
    /// <summary>
    /// 볼륨 보통버튼 업데이트해주는 클래스
    /// </summary>
    class VolumeNormalUpdater : HslCheckableUpdater
    {
    }
    /// <summary>
    /// 볼륨 큼버튼 업데이트해주는 클래스
    /// </summary>
    class VolumeHighUpdater : HslCheckableUpdater
    {
    }
    /// <summary>
    /// 무음버튼 업데이트해주는 클래스
    /// </summary>
    class VolumeMuteUpdater : HslCheckableUpdater
    {
    }

    /// <summary>
    /// 재생형식
    /// </summary>
    class MultimediaPlaytypeByComboUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Index 0 stands for auto play and 1 for the other play type; no frame or helper falls
        /// back to 0.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return 0;
            if (!helper.IsMediaAutoPlay())
                return 1;
            return 0;
        }
    }

    /// <summary>
    /// 재생시 반복체크상자 업데이트해주는 클래스
    /// </summary>
    class MultimediaLoopUpdater : HslCheckableUpdater { }

    /// <summary>
    /// 전체 화면 재생체크상자 업데이트해주는 클래스
    /// </summary>
    class MultimediaFullScreenPlayUpdater : HslCheckableUpdater { }

    /// <summary>
    /// 재생중이 아닐 때 숨기기체크상자 업데이트해주는 클래스
    /// </summary>
    class MultimediaHideUpdater : HslCheckableUpdater { }

   
    /// <summary>
    /// 표시 시 숨기기 체크상자(소리) 업데이트해주는 클래스
    /// </summary>
    class MediaHideWhenShowUpdater : HslCheckableUpdater { }


    /// <summary>
    /// 다음 버튼(소리/동영상) 업데이트해주는 클래스
    /// </summary>
    class MediaNextUpdater : HslUpdater { }

    /// <summary>
    /// 이전 버튼(소리/동영상) 업데이트해주는 클래스
    /// </summary>
    class MediaPrevUpdater : HslUpdater { }

    /// <summary>
    /// 무음버튼(소리/동영상) 업데이트해주는 클래스
    /// </summary>
    class MediaMuteUpdater : HslUpdater { }

    /// <summary>
    /// 전체 슬라이드에서 음악만 재생(소리) 체크상자 업데이트해주는 클래스
    /// </summary>
    class MediaPlayAllSlideUpdater : HslCheckableUpdater { }

    /// <summary>
    /// 처음으로 되감기(소리) 체크상자 업데이트해주는 클래스
    /// </summary>
    class MediaRewindAfterPlayingUpdater : HslCheckableUpdater { }

    /// <summary>
    /// 기본 재생 체크상자 업데이트해주는 클래스
    /// </summary>
    class MediaPlayByDefaultUpdater : HslCheckableUpdater { }

    /// <summary>
    /// 백그라운드 재생 체크상자 업데이트해주는 클래스
    /// </summary>
    class MediaPlayInBackgroundUpdater : HslCheckableUpdater { }

    /// <summary>
    /// 오디오 재생 설정(소리) 업데이트해주는 클래스
    /// </summary>
    class MediaAudioPlaySettingUpdater : HslUpdater { }

  
    /// <summary>
    /// 소리조절버튼(소리) 업데이트해주는 클래스
    /// </summary>
    class MediaVolumeButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            // Disabled while a web video is selected, and also when there is no current frame.
            return !HslEnableUtilHelper.IsWebVideoSelected(frame.FrameProxy);
        }

        protected override string GetDRMCommandName()
        {
            return "MediaVolumeButton";
        }
    }

    /// <summary>
    /// 동영상 자르기 대화상자 업데이트해주는 클래스
    /// </summary>
    class TrimVideoDlgUpdater : HslUpdater { }

    /// <summary>
    /// 선택한 동영상 저장(동영상) 대화상자 업데이트해주는 클래스
    /// </summary>
    class SaveAsMediaDlgUpdater : HslUpdater { }

    /// <summary>
    /// 페이드 인(소리) 업데이트해주는 클래스
    /// </summary>
    class MediaFadeInUpdater : HslNumberEditableUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;
            Spin spin = widget as Spin;
            if (spin == null)
                return;
            // The fade-in maximum is the total duration minus the value read under id 33438, the
            // fade-out counterpart uses 33437. For example, a total of 10 and a read value of 3
            // gives a maximum of 7.
            float mtotal = helper.GetSelectMediaTotalDuration();

            KeyValuePair<bool, float> ret = helper.GetValue(33438);
            // Max is changed only when the value was read and is smaller than the total; otherwise
            // the previous Max stays.
            if (ret.Key && mtotal > ret.Value)
                spin.Max = mtotal - ret.Value;
        }

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            return !HslEnableUtilHelper.IsWebVideoSelected(frame.FrameProxy);
        }
    }

    /// <summary>
    /// 페이드 아웃(소리) 업데이트해주는 클래스
    /// </summary>
    class MediaFadeOutUpdater : HslNumberEditableUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;
            Spin spin = widget as Spin;
            if (spin == null)
                return;
            float mtotal = helper.GetSelectMediaTotalDuration();

            KeyValuePair<bool, float> ret = helper.GetValue(33437);
            // Same limit as fade-in, so the two fades together never exceed the selected media's
            // length.
            if (ret.Key && mtotal > ret.Value)
                spin.Max = mtotal - ret.Value;

        }

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return !HslEnableUtilHelper.IsWebVideoSelected(frame.FrameProxy);
        }
    }

    /// <summary>
    /// 오디오 자르기(소리) 대화상자 업데이트해주는 클래스
    /// </summary>
    class TrimAudioDlgUpdater : HslUpdater { }
}
