/*
 * Declares the DataChanged event that plug-in handlers expose, and the kinds of change.
 */
using System;

namespace HShow.Controls.PlugIn
{
	//插件实现的接口
	public interface IPlugEventHandler
	{
		event EventHandler DataChanged;
	}

	public enum PlugInChangedEventType
	{
		Changed_Shape, Changed_Page, Changed_Document, None
	}

}
