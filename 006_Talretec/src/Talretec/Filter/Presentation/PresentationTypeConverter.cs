using System;
using Talretec.Base.Type;
using Talretec.Model.Presentation;

namespace Talretec.Filter.Presentation
{
	#region ===================   PresentationTypeConverter   ====================


	/// <summary>
	/// HPresentation과 OOXML외의 Type에 대한 변환기입니다.
	/// </summary>
	static internal class PresentationTypeConverter
	{
		/// <summary>
		/// SlideMaster의 ID를 리턴합니다.
		/// </summary>
		/// <param name="index">SlideMaster의 Index</param>
		/// <returns>해당하는 SlideMaster의 ID</returns>
		/// <remarks>
		/// presention.xml에 사용되는 SlideMaster의 Id는 2147483648부터 4294967195가 되어야합니다.
		/// 이에 따라 Index에 2147483648을 더한 값의 문자열을 제공합니다.
		/// </remarks>
		public static string ToMasterId(int index)
		{
			// Adding in long avoids int overflow: index 0 gives "2147483648", index 3 gives
			// "2147483651".
			return (2147483648 + index).ToString();
		}

		/// <summary>
		/// Layout ids follow the master ids in the same range: with 2 masters, layout index 0 gives
		/// "2147483650".
		/// </summary>
		public static string ToLayoutId(int masterCount, int index)
		{
			return (2147483648 + masterCount + index).ToString();
		}

		/// <summary>
		/// Slide ids start at 256: index 0 gives "256".
		/// </summary>
		public static string ToSlideId(int index)
		{
			Debug.AssertThrow((256 + index) <= Int32.MaxValue, ErrorCode.Overflow);

			return (256 + index).ToString();
		}

		public static string ToString(Talretec.Model.Presentation.eSizeType type)
		{
			// A5_CUSTOM is written as the "35mm" size name; every other value uses its enum name.
			if(type == eSizeType.A5_CUSTOM)
			{
				return "35mm";
			}
			else
			{
				return type.ToString();
			}
		}

		public static string ToString(Talretec.Model.Presentation.eLayoutType val)
		{
			return val.ToString();
        }

	}

	#endregion	// PresentationTypeConverter
}
