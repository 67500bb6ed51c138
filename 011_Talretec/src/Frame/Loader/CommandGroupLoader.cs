/*
 * Builds a CommandGroup from a CommandGroup element of UxXml, keeping the group's name, its
 * caption and the names of its child entries. Load returns null for a null node, for a node with
 * another element name, or for a group lacking a name or caption. In the last two cases the
 * half-built group is disposed first. Children are recorded by name only and are not loaded as
 * commands.
 */
using Talretec.Controls;
using System.Xml;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// CommandGroup Loader
    /// </summary>
    internal sealed class CommandGroupLoader : Loader
    {
        /// <summary>
        /// Loader of command
        /// </summary>
        private CommandLoader commandLoader;

        /// <summary>
        /// CommandGroupLoader 생성자
        /// </summary>
        /// <param name="frameEngine">Frame Engine</param>
        public CommandGroupLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
            commandLoader = new CommandLoader(frameEngine);
        }

        /// <summary>
        /// Load UxXml command
        /// </summary>
        /// <param name="node">UXXml에서 뽑아낸 컨트롤 노드</param>
        /// <returns>프레임웍 CommandGroup</returns>
        public CommandGroup Load(XmlNode node)
        {
            // Anything other than a CommandGroup element is rejected before an object is created,
            // so nothing needs disposing on this path.
            if (node == null || ElementName.CommandGroup != node.Name)
            {
                return null;
            }

            CommandGroup commandGroup = new CommandGroup();

            string name = ConvertString(node.Attributes[AttributeName.Name]);
            
            string caption = GetCaption(node, node.Attributes[AttributeName.Caption]);

            if (!string.IsNullOrEmpty(name))
            {
                commandGroup.Name = name;
            }
            else
            {
                // Name and caption are both required, and the group is already constructed at this
                // point, so it is disposed before null is returned.
                commandGroup.Dispose();
                return null;
            }

            if (!string.IsNullOrEmpty(caption))
            {
                commandGroup.Caption = caption;
            }
            else
            {
                commandGroup.Dispose();
                return null;
            }

            if (node.HasChildNodes)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    // Each child contributes only its name attribute; a child with a missing or
                    // empty name is skipped, so a group can end up with no entries.
                    string childName = ConvertString(childNode.Attributes[AttributeName.Name]);

                    if (!string.IsNullOrEmpty(childName))
                    {
                        commandGroup.Add(childName);
                    }
                }
            }
            
            return commandGroup;
        }
    }
}
