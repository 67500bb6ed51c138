using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using Hword.Dlg;
using Hword.Util;
using HwordAppModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame.UxXml;
using Talretec.Util;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The word processor's data sources as the UxXml loader reads them beside the exe (PathManager, a
    /// DataSource element's name and picture strip, its Data items' captions and pictures), and the label
    /// templates as the label dialog reads them.
    /// </summary>
    public class DataSourceAndLabelTests
    {
        private static PathManager Paths()
        {
            PathManager.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            PathManager paths = new PathManager();
            paths.Init(null, "hoffice", "120", "Hword", null, null, "en-US");
            return paths;
        }

        private static string Attr(XmlNode node, string name) => node.Attributes?[name]?.Value;

        [Fact]
        public void The_data_sources_hold_what_the_dialogs_and_lists_index()
        {
            PathManager paths = Paths();
            Dictionary<string, XmlNode> sources = XmlUtil.CreateXmlNodeByFilePath(paths.DefaultAppDataSourceFilePath).ChildNodes.Cast<XmlNode>()
                .ToDictionary(n => Attr(n, AttributeName.Name));
            Func<string, List<XmlNode>> items = name => sources[name].ChildNodes.Cast<XmlNode>().Where(n => n.Name == ElementName.Data).ToList();

            var engine = (Engine)FormatterServices.GetUninitializedObject(typeof(Engine));
            typeof(Engine).GetProperty(nameof(Engine.PathManager)).SetValue(engine, paths);
            var library = new ResourceManager("Talretec.Office.Image.g", Assembly.LoadFile(PathManager.ExeDir + "Talretec.Office.Image.dll"));
            using (var pictures = new ImagePathMap(ImageCategory.Default, engine))
            {
                // Style types by StyleType (StylePropertiesDlg), pen widths paired with 0.25 ... 6 pt
                // (PageBordersDlg, TablePenWidthStyleListUpdater), the text cases by TYPE_NORMAL_.
                Assert.Equal(new[] { 3, 9, 6 }, new[] { "IDD_StylePropertiesType", "IDD_PenWidthStyle", "IDD_TextInput_Form_NormatText" }.Select(n => items(n).Count));
                Assert.All(items("IDD_PenWidthStyle").Concat(items("IDD_Texture")), d => Assert.NotNull(pictures.GetFullPath(Attr(d, AttributeName.Image))));
                Assert.All(new[] { "IDD_TextInput_Form_Number", "IDD_TextInput_Form_Date", "IDD_TextInput_Form_Time", "IDD_WaterMark_Text_Type_ENU" },
                    n => Assert.NotEmpty(items(n).Select(d => Attr(d, AttributeName.Caption))));

                // The watermark gallery reads text, colour and angle by the same index.
                List<string> angles = items("IDD_WaterMarkRotationList").Select(d => Attr(d, AttributeName.Caption)).ToList();
                Assert.Equal(items("IDD_WaterMarkTextList").Count, items("IDD_WaterMarkColorList").Count);
                Assert.Equal(items("IDD_WaterMarkTextList").Count, angles.Count(a => float.TryParse(a, out _)));

                // Cells 0-2 of the style-type strip, 0-4 of the tab leaders' (DataSource.GetImage).
                foreach ((string name, int cells) in new[] { ("IDD_HwordStyleType", 3), ("IDD_TabLeaders", 5) })
                {
                    string picture = Attr(sources[name], AttributeName.ImageSource);
                    Assert.NotNull(pictures.GetFullPath(picture));
                    byte[] header = new BinaryReader(library.GetStream(picture + ".png")).ReadBytes(24);
                    int width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
                    int height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
                    Assert.True(width >= cells * int.Parse(Attr(sources[name], AttributeName.ItemWidth)), name);
                    Assert.True(height >= int.Parse(Attr(sources[name], AttributeName.ItemHeight)), name);
                }
            }
        }

        [Fact]
        public void Each_watermark_language_lists_as_many_sample_texts_as_English()
        {
            // WatermarkSectionDic: the data source WaterMarkDlg.GetInitValue lists for each language
            // of its language combo.
            List<string> languages = Regex.Matches(FrameLayoutTests.Source(Path.Combine("Dlg", "WaterMarkDlg.cs")), @"WatermarkSectionDic\.Add\([^""]*""\w+"", ""(\w+)""")
                .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            Dictionary<string, List<string>> sources = XmlUtil.CreateXmlNodeByFilePath(Paths().DefaultAppDataSourceFilePath).ChildNodes.Cast<XmlNode>()
                .ToDictionary(n => Attr(n, AttributeName.Name), n => n.ChildNodes.Cast<XmlNode>().Where(d => d.Name == ElementName.Data).Select(d => Attr(d, AttributeName.Caption)).ToList());
            int samples = sources["IDD_WaterMark_Text_Type_ENU"].Count;
            Assert.Equal(19, languages.Count);
            Assert.All(languages, l => Assert.True(sources.ContainsKey(l) && sources[l].Count == samples && sources[l].All(c => c.Length > 0), l));
            Assert.Equal("CONFIDENTIEL", sources["IDD_WaterMark_Text_Type_FRA"][1]);
        }

        [Fact]
        public void A_table_pen_width_and_dash_style_picked_are_what_the_lists_read_back()
        {
            // The property numbers TableDashStyleListActor (style, then a double line's width) and
            // TablePenWidthStyleListActor (width) write; the updaters read HwordPropertyId's.
            int[] written = new[] { "TableDashStyleListActor.cs", "TablePenWidthStyleListActor.cs" }
                .SelectMany(f => Regex.Matches(FrameLayoutTests.Source(Path.Combine("Actor", "Table", f)), @"SetProperty\((\d+)u").Cast<Match>())
                .Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.Equal(new[] { HwordDefine.HwordPropertyId.HWORD_PROP_TABLE_BORDER_DASHSTYLE, HwordDefine.HwordPropertyId.HWORD_PROP_TABLE_BORDER_PENWIDTH,
                HwordDefine.HwordPropertyId.HWORD_PROP_TABLE_BORDER_PENWIDTH }, written);

            // Solid (0) with 3 pt, the seventh width of IDD_PenWidthStyle, picked.
            var site = new CHwordEngineSiteProxy();
            site.SetProperty((uint)written[0], 0);
            site.SetProperty((uint)written[2], 6);
            int dash = -1, width = -1;
            site.GetProperty((uint)HwordDefine.HwordPropertyId.HWORD_PROP_TABLE_BORDER_DASHSTYLE, ref dash);
            site.GetProperty((uint)HwordDefine.HwordPropertyId.HWORD_PROP_TABLE_BORDER_PENWIDTH, ref width);
            Assert.Equal(new[] { 0, 6 }, new[] { dash, width });
        }

        [Fact]
        public void A_label_template_gives_the_label_and_page_sizes()
        {
            // As LabelOptionDlg.LoadCategory points the template manager, then LoadItem and
            // GetLabelItemInfo read the first category's first label.
            var templates = new CHwordLabelTemplateMgr();
            templates.SetPath(@"${SharedData}\LabelTemplate\en-US", @"${UserSharedData}\LabelTemplate\en-US");
            templates.SetSectionName("[CATEGORY]", "[CATEGORY]");
            templates.SetCategoryIniName("label.ini");
            Assert.True(templates.LoadCategory());
            Assert.True(templates.LoadItem(templates.GetCategoryIdStr("[CATEGORY]", 0)));
            string value = templates.GetItemValueStrForName("[CATEGORY]", templates.GetItemIdStr("[CATEGORY]", 0));

            // ConvertToLabelInfo's twelve integers, in the order of LABELITEM's fields (the dialog
            // itself is a WPF window).
            object label = new LabelOptionDlg.LABELITEM();
            int[] numbers = value.Split(',').Select(int.Parse).ToArray();
            FieldInfo[] fields = typeof(LabelOptionDlg.LABELITEM).GetFields();
            Assert.Equal(12, numbers.Length);
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].SetValue(label, numbers[i]);
            }
            var item = (LabelOptionDlg.LABELITEM)label;

            Func<int, double> mm = v => Math.Round(HwordUnitConverter.ConvertTwipToMilli(HwordUnitConverter.ConvertHncunitToTwip(v)), 1);
            Assert.Equal(new[] { 66.7, 25.4, 215.9, 279.4 }, new[] { item.boxwidth, item.boxlength, item.pagewid, item.pagelen }.Select(mm));
            // The labels fit the page: margins, columns and gaps across, rows down.
            Assert.True(item.leftmargin * 2 + item.boxcol * item.boxwidth + (item.boxcol - 1) * item.boxmarginhor <= item.pagewid);
            Assert.True(item.topmargin + item.boxrow * (item.boxlength + item.boxmarginver) <= item.pagelen);
        }
    }
}
