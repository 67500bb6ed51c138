using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using Talretec.Util;
using Xunit;

namespace Framework.Tests
{
    /// <summary>
    /// The libraries the framework loads by name from beside the program's exe, built by the solution
    /// and copied here as they are beside Doc.exe and Brief.exe: the common image library
    /// (ImagePathMap) and each program's UI-description library (UxXmlLoader, DlgFileMap and the User
    /// Config dialog read it).
    /// </summary>
    public class ResourceLibraryTests
    {
        private static string Root([CallerFilePath] string path = null) => Path.Combine(Path.GetDirectoryName(path), "..", "..");

        internal static PathManager Paths(string appName)
        {
            PathManager.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            var paths = new PathManager();
            paths.Init(null, "hoffice", "120", appName, null, null, "en-US");
            return paths;
        }

        private static string Attr(XmlNode node, string name) => node.Attributes?[name]?.Value;

        [Fact]
        public void Pictures_the_code_takes_without_a_check_are_blank_pngs_of_the_image_library()
        {
            var engine = (Engine)FormatterServices.GetUninitializedObject(typeof(Engine));
            typeof(Engine).GetProperty(nameof(Engine.PathManager)).SetValue(engine, Paths("HShow"));
            var library = new ResourceManager("Talretec.Office.Image.g", Assembly.LoadFile(PathManager.ExeDir + "Talretec.Office.Image.dll"));
            using (var map = new ImagePathMap(ImageCategory.Default, engine))
            {
                foreach (string name in new[] { "basethumbnail", "hor_fold", "hor_unfold", "titlebutton_fullscreen_close" })
                {
                    Assert.Equal("pack://application:,,,/Talretec.Office.Image;component/" + name + ".png", map.GetFullPath(name));
                    var png = new BinaryReader(library.GetStream(name + ".png")).ReadBytes(16);
                    Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }, png);
                }

                // Any other picture is no picture, which the setters take as such.
                Assert.Null(map.GetFullPath("title_icon"));
            }
        }

        [Theory]
        [InlineData("Hword", "002_Hword")]
        [InlineData("HShow", "014_Hsl")]
        public void The_program_library_holds_its_descriptions_as_the_loaders_and_the_user_config_dialog_ask(string appName, string part)
        {
            PathManager paths = Paths(appName);
            string dir = Path.Combine(Root(), part, "UxXml", "Drameza2016", appName);
            Assembly library = Assembly.LoadFile(paths.AppUxXmlAssemblyPath);

            var described = new[]
            {
                (paths.FrameUxXmlResourceName, "frame"), (paths.ShortcutUxXmlResourceName, "shortcuts"), (paths.DefaultShortcutUxXmlResourceName, "shortcuts"),
                (paths.DefaultAppCommandResourceName, "commands"), (paths.DefaultAppCommandPropertyResourceName, "commands_property"), (paths.DefaultAppContextMenuResourceName, "context_menus"),
            };
            foreach ((string resource, string file) in described)
            {
                using (Stream stream = library.GetManifestResourceStream(resource))
                {
                    Assert.True(stream != null, resource);
                    Assert.Equal(File.ReadAllText(Path.Combine(dir, appName + "_" + file + ".xml")), new StreamReader(stream).ReadToEnd());
                }
            }

            // The dialog's list of UI descriptions: none of the program's folders is copied here.
            Assert.Equal(new[] { PathManager.DefaultUxXmlName }, paths.GetValidUxXmlDirectoryNames(library));

            // With the library beside the exe its layouts stand for the Dlg and View folders.
            using (var map = new DlgFileMap(paths))
            {
                foreach (string file in Directory.GetFiles(Path.Combine(dir, "Dlg")).Concat(Directory.GetFiles(Path.Combine(dir, "View"))))
                {
                    DlgFileMap.Item item = map.GetItem(Path.GetFileName(file));
                    Assert.True(item != null && item.IsDll, file);
                    Assert.Equal(XmlUtil.CreateXmlNodeByFilePath(file).OuterXml, XmlUtil.CreateXmlNodeByStream(item.GetStream()).OuterXml);
                }
            }

            // The dialog's all-commands list reads every group and leaves out commands without a
            // caption (a group that yields none throws); a command's shortcuts come from the maps
            // that have a caption.
            var commands = XmlUtil.CreateXmlNodeByFilePath(Path.Combine(dir, appName + "_commands.xml")).ChildNodes.Cast<XmlNode>()
                .Where(n => n.Name == ElementName.Command).ToDictionary(n => Attr(n, AttributeName.Name));
            foreach (XmlNode group in XmlUtil.CreateXmlNodeByFilePath(Path.Combine(dir, appName + "_commands_property.xml")).ChildNodes)
            {
                Assert.Equal(ElementName.CommandGroup, group.Name);
                Assert.False(string.IsNullOrEmpty(Attr(group, AttributeName.Caption)));
                Assert.NotEmpty(group.ChildNodes);
                foreach (XmlNode command in group.ChildNodes)
                {
                    Assert.Equal(AttributeValue.True, Attr(command, AttributeName.IsCustom));
                    Assert.False(string.IsNullOrEmpty(Attr(commands[Attr(command, AttributeName.Name)], AttributeName.Caption)), Attr(command, AttributeName.Name));
                }
            }
            Assert.All(XmlUtil.CreateXmlNodeByFilePath(Path.Combine(dir, appName + "_shortcuts.xml")).ChildNodes.Cast<XmlNode>().Where(map => Attr(map, AttributeName.ShortcutMode) != null),
                map => Assert.NotNull(Attr(map, AttributeName.Caption)));
        }
    }
}
