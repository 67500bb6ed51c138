/*
 * Loads commands in two steps. Load checks that a node is a Command element, asks the command
 * manager for a command of the given name and keeps the node's outer XML on it. LoadAttr later
 * parses such text again and fills in caption, string id, images, actor, updater, description,
 * help data, undo/redo text and inner XML. For most attributes that are absent, LoadAttr derives a
 * value from the command name. LoadName reads only the name attribute of a node.
 */
using Talretec.Controls;
using Talretec.Frame.UxXml;
using System.Xml;
using System;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Command Loader
    /// </summary>
    internal sealed class CommandLoader : Loader
    {
        /// <summary>
        /// CommandLoader 생성자
        /// </summary>
        /// <param name="frameEngine">Frame Engine</param>
        public CommandLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Load UxXml command
        /// </summary>
        /// <param name="node">UXXml에서 뽑아낸 컨트롤 노드</param>
        /// <param name="name">Command 이름</param>
        /// <returns>프레임웍 Command</returns>
        public Talretec.Controls.Command Load(XmlNode node, string name)
        {
            if (node == null || ElementName.Command != node.Name)
            {
                return null;
            }


            // The command comes from CommandManager.CreateCommand rather than a constructor, and
            // only the raw XML is stored here; attribute parsing is deferred to LoadAttr.
            Talretec.Controls.Command command = this.FrameEngine.CommandManager.CreateCommand(name);

            command.OuterXml = node.OuterXml;

            return command;
        }

        /// <summary>
        /// 이름을 로딩한다.
        /// </summary>
        public string LoadName(XmlNode node)
        {
            return ConvertString(node.Attributes[AttributeName.Name]);
        }

        /// <summary>
        /// 속성을 로딩한다.
        /// </summary>
        public void LoadAttr(string outerXml, Talretec.Controls.Command command)
        {
            // outerXml is expected to hold a single Command element, such as the text that Load
            // stores in OuterXml.
            XmlNode node = Talretec.Util.XmlUtil.CreateXmlNodeByText(outerXml);

            string outStringId;

            if (node.Attributes[AttributeName.Caption] == null)
            {
                // Without a caption attribute, the caption is resolved through a placeholder built
                // from the name; the doubled braces give literal braces, so a command named Save
                // yields {IDS_Save}.
                string parentId = string.Format("{{IDS_{0}}}", command.Name);

                command.Caption = this.GetCaption(node, parentId, Controls.ContainerType.None, null, out outStringId);
            }
            else
            {
                command.Caption = this.GetCaption(node, node.Attributes[AttributeName.Caption], Controls.ContainerType.None, null, out outStringId);
            }

            // outStringId is set by whichever GetCaption branch ran above.
            command.StringId = outStringId;

            string largeImage = ConvertString(node.Attributes[AttributeName.LargeImage]);

            if (largeImage == null)
            {
                // The default image names lowercase the command name: Save gives lg_save.png here
                // and sm_save.png below.
                command.LargeImage = string.Format("lg_{0}.png", command.Name.ToLower());
            }
            else
            {
                command.LargeImage = largeImage;
            }

            string smallImage = ConvertString(node.Attributes[AttributeName.SmallImage]);

            if (smallImage == null)
            {
                command.SmallImage = string.Format("sm_{0}.png", command.Name.ToLower());
            }
            else
            {
                command.SmallImage = smallImage;
            }

            string actorName = ConvertString(node.Attributes[AttributeName.Actor]);

            if (actorName == null)
            {
                // The actor and updater defaults keep the name's case: Save gives SaveActor and
                // SaveUpdater.
                command.Actor = string.Format("{0}Actor", command.Name);
            }
            else
            {
                command.Actor = actorName;
            }
            
            string updaterName = ConvertString(node.Attributes[AttributeName.Updater]);

            if (updaterName == null)
            {
                command.Updater = string.Format("{0}Updater", command.Name);
            }
            else
            {
                command.Updater = updaterName;
            }

            string widgetName = ConvertString(node.Attributes[AttributeName.Widget]);

            if (widgetName != null)
            {
                command.Widget = widgetName;
            }

            if (node.Attributes[AttributeName.Desc] == null)
            {
                // The description default follows the caption pattern with a _Desc suffix, e.g.
                // {IDS_Save_Desc}, and is resolved as a help tooltip.
                string parentId = string.Format("{{IDS_{0}_Desc}}", command.Name);

                command.Desc = GetCaption(node, parentId, Controls.ContainerType.HelpToolTip, null);
            }
            else
            {
                command.Desc = GetCaption(node, node.Attributes[AttributeName.Desc], Controls.ContainerType.HelpToolTip, null);
            }

            string helpImage = ConvertString(node.Attributes[AttributeName.HelpImage]);

            if (helpImage != null)
            {
                command.HelpImage = helpImage;
            }

            if (node.Attributes[AttributeName.UndoRedo] == null)
            {
                // This reuses the caption resolved above, so it must run after Caption is set.
                command.UndoRedo = command.Caption;
            }
            else
            {
                command.UndoRedo = GetCaption(node, node.Attributes[AttributeName.UndoRedo], Controls.ContainerType.HelpToolTip, null);
            }

            string helpUrl = ConvertString(node.Attributes[AttributeName.Help]);

            if (helpUrl != null)
            {
                command.HelpUrl = helpUrl;
            }

            if (node.InnerXml != null)
            {
                command.XmlText = node.InnerXml;
            }
        }
    }
}
