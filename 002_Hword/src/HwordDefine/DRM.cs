/*
 * Tests the bit with value 2 in a flags value: 6 gives true, 5 gives false.
 */
namespace HwordDefine
{
	public static class DRM
	{
		public static bool HWORDDOC_IS_EDIT_AUTHORITY(int flags)
		{
			return (flags & 2) == 2;
		}
	}
}
