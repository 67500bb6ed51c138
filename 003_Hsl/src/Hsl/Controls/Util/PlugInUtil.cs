/*
 * Reads the UseHShowPlugIn value under the current user's plug-in registry key through the
 * Registry wrapper. It returns true only when the key is valid and the value is non-null and
 * nonzero.
 */
using System;
using Talretec.Controls;

namespace Hsl.Controls.Util
{
	public sealed class PlugInUtil
	{
		// Plug_In 을 지원여부 확인
		public static bool CheckRegistry()
		{
			Registry registry = new Registry("SOFTWARE\\TALRETEC\\HShow\\10.0\\PlugIn", true, Registry.RootKeyType.CurrentUser);
			if(registry.IsValid() == false)
			{
				return false;
			}
			Int32 defaultValue = 0;
			object retValue = registry.GetValue("UseHShowPlugIn", defaultValue);	// 기본값 데이터
			if (retValue == null)
			{
				registry.Close();
				return false;
			}
			// The key is closed before the value is tested, so both the false and true results
			// leave it closed.
			registry.Close();
			if((Int32)retValue == 0)
			{
				return false;
			}
			return true;
		}
	}
}
