/*
 * Inherits the picture-effect button's enable rule unchanged, so the option dialog follows the
 * same action and picture-selection checks.
 */
using Talretec.Foundation;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class PictureEffectOptionDlgUpdater : PictureEffectButtonUpdater
	{
		

	}
}
