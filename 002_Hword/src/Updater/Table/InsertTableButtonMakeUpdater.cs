/*
 * Uses the enable rule of InsertTableButtonUpdater unchanged and adds no members.
 */
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hword;
using HwordDefine;

namespace Hword.Updater.Table
{
    class InsertTableButtonMakeUpdater : InsertTableButtonUpdater
	{
	}
}
