/*
 * Creates a Script widget for a markup node and applies only its command, the common widget
 * attributes and the help tooltip for the given container type; no attribute specific to Script is
 * read here.
 */
#region Imports

using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Frame.UxXml;

#endregion

namespace Talretec.Frame.Loader
{
    internal sealed class ScriptLoader : ViewLoader
    {
        #region Constructors

        public ScriptLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        #endregion

        #region Functions

        public override Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Script script = Script.Create(FrameEngine.ControlEngine);
            SetCommand(script, node);
            SetWidgetAttrs(script, node);

            SetHelpToolTip(script, containerType);

            return script;
        }

        #endregion
    }
}
