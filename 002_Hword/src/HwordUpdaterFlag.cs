/// <summary>
/// Bit values for update events, combined into one int with bitwise OR; All (-1) sets every bit and
/// None (0) sets none. IsContain is true when any bit of checkFlag appears in flags, not all of
/// them: IsContain(3, 65) is true through bit 1, IsContain(All, x) is true for any nonzero x, and
/// IsContain(f, None) is always false.
/// </summary>
internal static class HwordUpdaterFlag
{
	public const int All = -1;

	public const int None = 0;

	public const int ShapeSelChange = 1;

	public const int ModifiedWorkingPage = 2;

	public const int RunActor = 4;

	public const int ActiveDocumentChanged = 8;

	public const int MovePage = 16;

	public const int TableSelected = 64;

	public const int ZoomChanged = 128;

	public const int LayoutEnded = 256;

	public const int WordCountUpdated = 512;

	public const int ViewModeChanged = 1024;

	public const int ThemeChanged = 2048;

	public const int FrameStatusChanged = 4096;

	public const int DocumentModified = 8192;

	public const int TranslateUpdated = 16384;

	public const int ModifiedDocumentProperties = 32768;

	public const int ModifiedBackgroundFill = 65536;

	public const int PositionSelected = 131072;

	public const int DrawingCached = 262144;

	public const int ShapeSelected = 524288;

	public const int Layouting = 1048576;

	public const int DrawingTableModeChanged = 2097152;

	public const int DocProtectionChanged = 4194304;

	public static bool IsContain(int flags, int checkFlag)
	{
		return (flags & checkFlag) != 0;
	}
}
