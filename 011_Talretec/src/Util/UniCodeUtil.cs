using System;

namespace Talretec.Util
{
    public sealed class UniCodeUtil
    {
        /// <summary>
        /// 하위 short과 상위 short로 Long을 계산한다.
        /// </summary>
        /// <param name="lowPart"></param>
        /// <param name="highPart"></param>
        /// <returns></returns>
        private static Int32 MakeLong(Int16 lowPart, Int16 highPart)
        {
            // lowPart goes through UInt16 first so a char above 0x7FFF is not sign-extended over
            // the high half. Hangul U+AC00 is negative as Int16 but yields 44032.
            return (UInt16)lowPart | highPart << 16;
        }

        /// <summary>
        /// 하이 서러게이트와 로우 서러게이트를 결합하여 UCS 문자를 계산한다.
        /// </summary>
        /// <param name="lowPart"></param>
        /// <param name="highPart"></param>
        /// <returns></returns>
        private static Int32 MakeUcsChar(Int16 lowPart, Int16 highPart)
        {
            // lowPart receives the high surrogate and highPart the low one. D83D DE00 gives (0x3D
            // << 10 | 0x200) + 0x10000 = 0x1F600, which is 128512.
            return (((UInt16)lowPart - 0xD800) << 10 | ((UInt16)highPart - 0xDC00)) + 0x10000;
        }

        /// <summary>
        /// 입력 문자열을 유니코드로 변환하여 리턴한다.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ConvertStrToStrUniCode(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return string.Empty;
            }

            int support_value = -1;
            string final_value = string.Empty;

            // 16bit 멀티바이트 문자가 하나
            if (source.Length == 1)
            {
                // 변환 결과 값이 10진수
                support_value = MakeLong((Int16)source[0], 0);
                Console.WriteLine("NoneSurrogate");

                final_value = string.Format("{0:0000}", support_value);
            }

            // 16bit 멀티바이트 문자가 2개(Surrogate상태)
            else
            {
                support_value = MakeUcsChar((Int16)source[0], (Int16)source[1]);
                Console.WriteLine("Surrogate");

                final_value = string.Format("{0:000000}", support_value);
            }
            return final_value;
        }
    }
}
