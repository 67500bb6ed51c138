/*
 * Two IUpdater implementations that ignore the widget and flag and only write their own class name
 * to the console.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Updater {
	public class Action1Updater : IUpdater {
		public void Update (Widget widget, int flag) {
			Console.WriteLine("Action1Updater");
		}
	}
	public class Action2Updater: IUpdater {
		public void Update (Widget widget, int flag) {
			Console.WriteLine("Action2Updater");
		}
	}
}
