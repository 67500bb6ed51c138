/*
 * Keeps the selectable, editable list behaviour of its base but always reports no selected texture
 * (-1) for any id.
 */
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class FillTextureListUpdater : HwordSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}

	}
}
