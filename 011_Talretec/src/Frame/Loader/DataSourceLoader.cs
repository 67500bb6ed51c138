/*
 * Builds DataSource objects from DataSource elements and fills in their items in a later step.
 * Load copies the optional name, image source, item size, background and tint flag, and keeps the
 * element's outer XML in XmlText. LoadChildren parses such text again and adds one item per child
 * node through the DataLoader this loader owns.
 */
using Talretec.Controls;
using System;
using Talretec.Frame.UxXml;
using System.Xml;
using System.Windows.Media;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// DataSource Loader
    /// </summary>
    internal sealed class DataSourceLoader : Loader
    {
        /// <summary>
        /// Loader of data
        /// </summary>
        private DataLoader dataLoader;

        /// <summary>
        /// DataSourceLoader 생성자
        /// </summary>
        /// <param name="frameEngine">Frame Engine</param>
        public DataSourceLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
            // One DataLoader is created here and reused for every child in LoadChildren.
            this.dataLoader = new DataLoader(this.FrameEngine);
        }

        /// <summary>
        /// Load UxXml command
        /// </summary>
        /// <param name="node">UXXml에서 뽑아낸 컨트롤 노드</param>
        /// <param name="name">DataSource name</param>
        /// <returns>프레임웍 DataSource</returns>
        public DataSource Load(XmlNode node, string name)
        {
            if (node == null || ElementName.DataSource != node.Name)
            {
                return null;
            }

            // Each attribute is first converted to a nullable value and assigned only when
            // present, so the DataSource keeps its own defaults otherwise.
            DataSource dataSource = new DataSource(this.FrameEngine.ControlEngine);

            string imageSource = ConvertString(node.Attributes[AttributeName.ImageSource]);
            System.Nullable<int> itemWidth = ConvertInt(node.Attributes[AttributeName.ItemWidth]);
            System.Nullable<int> itemHeight = ConvertInt(node.Attributes[AttributeName.ItemHeight]);
            System.Nullable<System.Windows.Media.Color> background = ConvertColor(node.Attributes[AttributeName.Background]);
            System.Nullable<bool> isTintColor = ConvertNullableBool(node.Attributes[AttributeName.IsTintColor]);

            if (name != null)
            {
                dataSource.Name = name;
            }
            if (imageSource != null)
            {
                dataSource.ImageSource = imageSource;
            }
            if (itemWidth != null)
            {
                dataSource.ItemWidth = itemWidth.Value;
            }
            if (itemHeight != null)
            {
                dataSource.ItemHeight = itemHeight.Value;
            }
            if (background != null)
            {
                // The brush is frozen right after creation, which makes it read-only in WPF and
                // lets it be shared across threads.
                System.Windows.Media.SolidColorBrush brush = new SolidColorBrush(background.Value);
                brush.Freeze();

                dataSource.Background = brush;
            }
            if (isTintColor != null)
            {
                dataSource.IsTintColor = isTintColor.Value;
            }

            // The whole element, children included, is kept so that LoadChildren can load the
            // items later.
            dataSource.XmlText = node.OuterXml;

            return dataSource;
        }

        /// <summary>
        /// 이름을 로딩한다.
        /// </summary>
        public string LoadName(XmlNode node)
        {
            return ConvertString(node.Attributes[AttributeName.Name]);
        }

        /// <summary>
        /// 자식을 로딩한다.
        /// </summary>
        public void LoadChildren(string xml, DataSource dataSource)
        {
            // Empty text, or text that parses to no node, leaves the data source unchanged.
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }

            XmlNode childrenNode = Talretec.Util.XmlUtil.CreateXmlNodeByText(xml);

            if (childrenNode == null)
            {
                return;
            }

            if (childrenNode.HasChildNodes)
            {
                foreach (XmlNode node in childrenNode.ChildNodes)
                {
                    // DataLoader.Load returns null for a child that is not a Data element, and
                    // that null is passed to Add as it is.
                    dataSource.Add(this.dataLoader.Load(node));
                }
            }
        }
    }
}
