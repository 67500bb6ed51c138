/*
 * Attaches extra property XML to commands that already exist and applies it later. Load finds the
 * command by the node's name attribute in the given dictionary and keeps the node's outer XML on
 * it. LoadAttr parses such text and overrides only the description, help image, help link and
 * custom flag that it finds, leaving other values as they are.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using System.Xml;
using System;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Command Loader
    /// </summary>
    internal sealed class CommandPropertyLoader : Loader
    {
        /// <summary>
        /// CommandPropertyLoader 생성자
        /// </summary>
        /// <param name="frameEngine">Frame Engine</param>
        public CommandPropertyLoader(FrameEngine frameEngine) : base(frameEngine)
        {

        }

        /// <summary>
        /// Load UxXml command
        /// </summary>
        /// <param name="commands">Commands</param>
        /// <param name="node">UXXml에서 뽑아낸 컨트롤 노드</param>
        public void Load(Dictionary<string, Command> commands, XmlNode node)
        {
            // Any null input, a node of another element, a missing name, or a name not in the
            // dictionary makes Load return without changing anything.
            if (commands == null || node == null || ElementName.Command != node.Name)
            {
                return;
            }

            string name = ConvertString(node.Attributes[AttributeName.Name]);

            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            Command command = null;
            if (commands.TryGetValue(name, out command) == false)
            {
                return;
            }

            command.CommandPropertyOuterXml = node.OuterXml;
        }

        /// <summary>
        /// 속성을 로딩한다.
        /// </summary>
        public void LoadAttr(string outerXml, Talretec.Controls.Command command)
        {
            XmlNode node = Talretec.Util.XmlUtil.CreateXmlNodeByText(outerXml);

            // Unlike CommandLoader.LoadAttr, no default is derived here when an attribute is
            // missing.
            if (node.Attributes[AttributeName.Desc] != null)
            {
                command.Desc = GetCaption(node, node.Attributes[AttributeName.Desc], Controls.ContainerType.HelpToolTip, null);
            }

            string helpImage = ConvertString(node.Attributes[AttributeName.HelpImage]);

            if (helpImage != null)
            {
                command.HelpImage = helpImage;
            }

            string helpUrl = ConvertString(node.Attributes[AttributeName.Help]);

            if (helpUrl != null)
            {
                command.HelpUrl = helpUrl;
            }

            // A forced value from the command manager takes precedence over the node's isCustom
            // attribute; if neither gives a value, IsCustom is left untouched.
            System.Nullable<bool> fii = this.FrameEngine.CommandManager.GetForcedIsCustom(command.Name);
            if (fii.HasValue)
            {
                command.IsCustom = fii.Value;
            }
            else
            {
                System.Nullable<bool> ii = ConvertNullableBool(node.Attributes[AttributeName.IsCustom]);
                if (ii.HasValue)
                {
                    command.IsCustom = ii.Value;
                }
            }
        }
    }
}
