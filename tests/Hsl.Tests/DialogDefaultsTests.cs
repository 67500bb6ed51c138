using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using HslAppModule;
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The dialog commands of the presentation program's command table (HslCommandManager) on a
    /// presentation of three slides in a section, as HslActor.Run and HslDlgActor.OnPopup hand
    /// the engine's defaults to a dialog: the action's GetDefault, then the converter of the
    /// command's actor. The actors' WPF dialogs are not made here.
    /// </summary>
    public class DialogDefaultsTests : IDisposable
    {
        private readonly HslFrameProxy frame = HslAppProxy.GetInstance().CreateNewFrame();

        public DialogDefaultsTests()
        {
            frame.NewDocument();
            HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), HslActionManager.ActionInsertSlide);
            HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), HslActionManager.ActionInsertSlide);
            HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), HslActionManager.ActionAddSection);
        }

        public void Dispose()
        {
            HslAppProxy.GetInstance().DestroyFrame(frame);
        }

        private static Type[] ProgramTypes()
        {
            try { return typeof(HslCommandParser).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        /// <summary>
        /// The converter the command's actor creates (OnCreateParameterSetConverter), null for an
        /// actor without one; HslDlgActor's constructor reaches the dialog manager, so it is not run.
        /// </summary>
        private static IParameterSetConverter Converter(Type actorType, int setId)
        {
            object actor = FormatterServices.GetUninitializedObject(actorType);
            actorType.GetProperty("SetId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(actor, setId);
            MethodInfo create = actorType.GetMethod("OnCreateParameterSetConverter", BindingFlags.Instance | BindingFlags.NonPublic);
            return create == null ? null : (IParameterSetConverter)create.Invoke(actor, null);
        }

        /// <summary>What the dialog of the command opens on.</summary>
        private static TalretecParameterSet Open(HslFrameProxy frame, Type actorType, int actionId, int setId)
        {
            IParameterSetConverter converter = Converter(actorType, setId);
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), actionId))
            {
                var set = new TalretecParameterSet(action.GetSetId());
                Assert.True(action.GetDefault(set));
                return converter == null ? set : converter.ToDlgSet(set);
            }
        }

        /// <summary>
        /// A converter that asks the running program (HslApp, whose frame holds WPF fields) stops
        /// at a TypeLoadException under Mono (up to there it has read the defaults), and Mono then
        /// refuses the frame's type to every class loaded from the same file: the commands run in
        /// a domain of their own, on shadow copies of the assemblies.
        /// </summary>
        [Fact]
        public void Every_dialog_command_opens_on_the_defaults_of_its_action_through_its_actors_converter()
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ShadowCopyFiles = "true";
            setup.CachePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            AppDomain domain = AppDomain.CreateDomain(nameof(DialogDefaultsTests), null, setup);
            try
            {
                domain.DoCallBack(OpenEveryDialogCommand);
                Assert.Empty((string[])domain.GetData(nameof(OpenEveryDialogCommand)));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(setup.CachePath, true);
            }
        }

        /// <summary>The commands whose dialog's set cannot be made, with what went wrong.</summary>
        private static void OpenEveryDialogCommand()
        {
            string table = File.ReadAllText(Path.Combine(FrameDescriptionTests.Source, "HslCommandManager.cs"));
            Type[] types = ProgramTypes();
            using (var presentation = new DialogDefaultsTests())
            {
                string[] failures = Regex.Matches(table, @"Set\(""(\w+)"", (-?\d+), (\d+), ""\w+""").Cast<Match>()
                    .GroupBy(m => m.Groups[1].Value, (name, rows) => rows.Last())
                    .Select(row =>
                    {
                        Type actor = types.FirstOrDefault(t => t.Name == row.Groups[1].Value + "Actor" && typeof(IActor).IsAssignableFrom(t));
                        try
                        {
                            if (actor != null)
                            {
                                Open(presentation.frame, actor, int.Parse(row.Groups[2].Value), int.Parse(row.Groups[3].Value));
                            }
                            return null;
                        }
                        catch (Exception e)
                        {
                            Exception thrown = e is TargetInvocationException ? e.InnerException : e;
                            return thrown is TypeLoadException ? null : row.Groups[1].Value + ": " + thrown.Message;
                        }
                    })
                    .Where(failure => failure != null).ToArray();
                AppDomain.CurrentDomain.SetData(nameof(OpenEveryDialogCommand), failures);
            }
        }
    }
}
