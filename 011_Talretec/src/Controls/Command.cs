using System;
using System.Xml;
using Talretec.Foundation.Interface;

namespace Talretec.Controls
{
    /// <summary>
    /// One command of the UxXml command files. The loader keeps only the element's OuterXml; the
    /// attributes (caption, images, actor, updater, help) are read from it through the frame site
    /// the first time one of them is asked for, and the command property file's entry is applied
    /// on top of them after that.
    /// </summary>
    public class Command : ITalretecCommand, IDisposable
    {
        private string caption;
        private string desc;
        private string smallImage;
        private string largeImage;
        private string actor;
        private string updater;
        private string widget;
        private string stringId;
        private string helpImage;
        private string helpUrl;
        private string undoRedo;
        private string xmlText;
        private bool isCustom;
        private bool isEnabled = true;
        private bool isAttrLoaded;
        private bool isPropertyLoaded;
        private bool disposed;

        protected Command()
        {
        }

        public static Command Create(string commandName)
        {
            Command command = new Command();
            command.Init(commandName);
            return command;
        }

        protected void Init(string commandName)
        {
            this.Name = commandName;
        }

        public Engine Engine { get; set; }

        public string Name { get; private set; }

        /// <summary>
        /// The command element as written in the UxXml file. Setting it makes the attributes load
        /// again from it on the next read.
        /// </summary>
        public string OuterXml
        {
            get { return this.outerXml; }
            set
            {
                this.outerXml = value;
                this.isAttrLoaded = false;
            }
        }
        private string outerXml;

        /// <summary>
        /// The command's entry of the command property file; applied after the attributes.
        /// </summary>
        public string CommandPropertyOuterXml
        {
            get { return this.commandPropertyOuterXml; }
            set
            {
                this.commandPropertyOuterXml = value;
                this.isPropertyLoaded = false;
            }
        }
        private string commandPropertyOuterXml;

        public string Caption
        {
            get { LoadAttr(); return this.caption; }
            set { this.caption = value; }
        }

        public string Desc
        {
            get { LoadAttr(); return this.desc; }
            set { this.desc = value; }
        }

        public string SmallImage
        {
            get { LoadAttr(); return this.smallImage; }
            set { this.smallImage = value; }
        }

        public string LargeImage
        {
            get { LoadAttr(); return this.largeImage; }
            set { this.largeImage = value; }
        }

        public string Actor
        {
            get { LoadAttr(); return this.actor; }
            set { this.actor = value; }
        }

        public string Updater
        {
            get { LoadAttr(); return this.updater; }
            set { this.updater = value; }
        }

        public string Widget
        {
            get { LoadAttr(); return this.widget; }
            set { this.widget = value; }
        }

        public string StringId
        {
            get { LoadAttr(); return this.stringId; }
            set { this.stringId = value; }
        }

        public string HelpImage
        {
            get { LoadAttr(); return this.helpImage; }
            set { this.helpImage = value; }
        }

        public string HelpUrl
        {
            get { LoadAttr(); return this.helpUrl; }
            set { this.helpUrl = value; }
        }

        public string UndoRedo
        {
            get { LoadAttr(); return this.undoRedo; }
            set { this.undoRedo = value; }
        }

        /// <summary>
        /// The inner XML of the command element: the widget the command is shown as.
        /// </summary>
        public string XmlText
        {
            get { LoadAttr(); return this.xmlText; }
            set { this.xmlText = value; }
        }

        public bool IsCustom
        {
            get { LoadAttr(); return this.isCustom; }
            set { this.isCustom = value; }
        }

        public virtual bool IsEnabled
        {
            get { return this.isEnabled; }
            set { this.isEnabled = value; }
        }

        public string ToolTip { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Caption of the widget the command is shown as, for commands that have no caption of
        /// their own. A "{IDS_...}" caption is looked up in the string manager.
        /// </summary>
        public string GetSubCaption()
        {
            return GetSubAttribute("caption", ContainerType.None);
        }

        /// <summary>
        /// Description of the widget the command is shown as, looked up like GetSubCaption among
        /// the tooltip strings.
        /// </summary>
        public string GetSubDesc()
        {
            return GetSubAttribute("desc", ContainerType.HelpToolTip);
        }

        private string GetSubAttribute(string name, ContainerType containerType)
        {
            string text = this.XmlText;
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml("<root>" + text + "</root>");
            }
            catch (XmlException)
            {
                return string.Empty;
            }

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlAttribute attr = node.Attributes != null ? node.Attributes[name] : null;
                if (attr == null || string.IsNullOrEmpty(attr.Value))
                    continue;

                string value = attr.Value;
                if (value.StartsWith("{") && value.EndsWith("}") && this.Engine != null)
                    return LookUpString(value.Substring(1, value.Length - 2), containerType) ?? value;

                return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// The string of a "{IDS_...}" reference, or null without a string manager. Kept apart
        /// from GetSubAttribute so that reading plain attributes never loads the string manager
        /// (and WPF with it).
        /// </summary>
        private string LookUpString(string id, ContainerType containerType)
        {
            if (this.Engine.StringManager == null)
                return null;

            return this.Engine.StringManager.GetString(id, containerType);
        }

        private void LoadAttr()
        {
            if (this.Engine == null || this.Engine.FrameSite == null)
                return;

            if (!this.isAttrLoaded && !string.IsNullOrEmpty(this.outerXml))
            {
                this.isAttrLoaded = true;
                this.Engine.FrameSite.LoadCommandAttr(this.outerXml, this);
                this.isPropertyLoaded = false;
            }

            if (!this.isPropertyLoaded && !string.IsNullOrEmpty(this.commandPropertyOuterXml))
            {
                this.isPropertyLoaded = true;
                this.Engine.FrameSite.LoadCommandPropertyAttr(this.commandPropertyOuterXml, this);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.Engine = null;
                this.Tag = null;
            }

            this.disposed = true;
        }
    }
}
