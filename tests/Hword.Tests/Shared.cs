using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Hword.Actor;
using HwordAppModule;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The word processor's engine as the tests reach it: documents in frames of their own, the command
    /// table's entries, the defaults of their actions and their actors' converters, and the project's folder.
    /// </summary>
    internal static class Shared
    {
        /// <summary>The project's root folder, from the calling test's file.</summary>
        public static string Root([CallerFilePath] string path = null)
        {
            return Path.Combine(Path.GetDirectoryName(path), "..", "..");
        }

        /// <summary>The command as the command table configures it.</summary>
        public static HwordCommand Configured(string name)
        {
            HwordCommand command = HwordCommand.Create(name);
            HwordCommandManager.Configure(command);
            return command;
        }

        /// <summary>A frame on a document the engine makes for the path (the letter template unless another is given).</summary>
        public static HwordFrameProxy Document(string path = "letter.hwdt")
        {
            HwordFrameProxy frame = new HwordFrameProxy();
            frame.SetDocument(new HwordDocProxy(path));
            return frame;
        }

        /// <summary>A frame on the file, opened as the program opens it.</summary>
        public static HwordFrameProxy Open(string path, int attributes = 0)
        {
            HwordFrameProxy frame = new HwordFrameProxy();
            frame.SetDocument(new HwordAppProxy(null, null, null, null, null, null).OpenDocument(path, 0, attributes));
            return frame;
        }

        /// <summary>The set the command's action holds on the frame's document.</summary>
        public static TalretecParameterSet Defaults(HwordFrameProxy frame, HwordCommand command)
        {
            TalretecParameterSet set = new TalretecParameterSet(command.ParameterSetId);
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(set));
            return set;
        }

        public static TalretecParameterSet Defaults(HwordFrameProxy frame, string name) => Defaults(frame, Configured(name));

        /// <summary>The converter the actor's OnCreateParameterSetConverter gives for its command's set.</summary>
        public static IParameterSetConverter Converter(string actorName, string command)
        {
            Type type = typeof(HwordApp).Assembly.GetType(actorName, true);
            object actor = Activator.CreateInstance(type, true);
            BindingFlags instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            typeof(HwordActor).GetProperty("SetId", instance).SetValue(actor, Configured(command).ParameterSetId);
            return (IParameterSetConverter)type.GetMethod("OnCreateParameterSetConverter", instance).Invoke(actor, null);
        }
    }

    /// <summary>A folder of its own in the temp folder for each test of the class, deleted with what it holds.</summary>
    public abstract class InTempFolder : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected InTempFolder()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
