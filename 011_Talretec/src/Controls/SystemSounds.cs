using System;

namespace Talretec.Controls
{
    /// <summary>
    /// 시스템 사운드.
    /// </summary>
    public sealed class SystemSounds
    {
        /// <summary>
        /// 시스템 사운드 타입.
        /// </summary>
        public enum Type
        {
            Asterisk = 0,

            /// <summary>
            /// 알림.
            /// </summary>
            Exclamation = 1,

            /// <summary>
            /// 에러.
            /// </summary>
            Error = 2,

            Hand = 3,

            /// <summary>
            /// 정보.
            /// </summary>
            Information = 4,

            /// <summary>
            /// 확인.
            /// </summary>
            Question = 5,

            /// <summary>
            /// 실패.
            /// </summary>
            Stop = 6,

            /// <summary>
            /// 경고.
            /// </summary>
            Warning = 7,

            OK = 8,
        }

        /// <summary>
        /// 시스템 사운드를 출력합니다.
        /// </summary>
        /// <param name="type">시스템 사운드 타입.</param>
        public static void Play(SystemSounds.Type type)
        {
            // Nine names map onto five System.Media sounds. Asterisk and Information share one
            // sound, as do Exclamation and Warning. Error, Hand and Stop all play Hand, and OK
            // plays Beep. A value outside the enum plays nothing.
            switch (type)
            {
            case Type.Asterisk:
            case Type.Information:
                System.Media.SystemSounds.Asterisk.Play();
                break;
            case Type.Exclamation:
            case Type.Warning:
                System.Media.SystemSounds.Exclamation.Play();
                break;
            case Type.Error:
            case Type.Hand:
            case Type.Stop:
                System.Media.SystemSounds.Hand.Play();
                break;
            case Type.Question:
                System.Media.SystemSounds.Question.Play();
                break;
            case Type.OK:
                System.Media.SystemSounds.Beep.Play();
                break;
            }
        }
    }
}
