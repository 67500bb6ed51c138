/*
 * Integer bit flags describing what changed, for passing to update calls. Single flags are
 * distinct powers of two, and the group values are unions of them. IsContain tests for any
 * overlap, and IsEqual tests for an exact match.
 */
namespace Hsl.Updater
{
	internal static class HslUpdaterFlag
	{
		/// <summary>
		/// -1 has every bit set in two's complement, so IsContain(All, x) is true for any nonzero
		/// x.
		/// </summary>
		public const int All = -1;
		public const int None = 0;
		public const int ChangeShapeSelection = 1;
		public const int ChangeShapeProperty = 2;
		public const int ChangeSelectedCell = 4;
		public const int ShapeUpdateFlag = 7;
		public const int ResetPage = 8;
		public const int ChangeZoom = 16;
		public const int ChangeWorkingPage = 32;
		public const int ModifyWorkingPage = 64;
		public const int ChangeEditState = 128;
		/// <summary>
		/// 232 = 8+32+64+128, which is ResetPage, ChangeWorkingPage, ModifyWorkingPage and
		/// ChangeEditState; ChangeZoom (16) is not part of it.
		/// </summary>
		public const int ViewUpdateFlag = 232;
		public const int ChangeTextEditingState = 256;
		public const int ChangeTextCaret = 512;
		public const int ChangeText = 1024;
		public const int TextUpdateFlag = 1792;
		public const int Workspace = 2048;
		public const int ChangeTranslateWS = 4096;
		public const int ChangeAnimationWS = 8192;
		public const int RehearsalToolbar = 16384;
		public const int MediaToolbar = 32768;
		public const int StatusBar = 65536;
		public const int ChangeDocument = 131072;
		public const int InitLayout = 262144;
		public const int Activate = 524288;
		/// <summary>
		/// Example: IsContain(ShapeUpdateFlag, ChangeSelectedCell) is 7&amp;4=4, so it returns
		/// true. A checkFlag of None always gives false.
		/// </summary>
		public static bool IsContain(int flags, int checkFlag)
		{
			return (flags & checkFlag) != 0;
		}
		public static bool IsEqual(int flags, int checkFlag)
		{
			return flags == checkFlag;
		}
	}
}
