using System.Reflection;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Xunit;

namespace Framework.Tests
{
    // A program's assembly where a command's actor and updater names are also taken by a class of
    // the other kind (the presentation program's MypageMelteVanActor updater); the compiler lists
    // the Misnamed ones first.
    namespace Named
    {
        internal sealed class ClashActor : IActor
        {
            public bool Run(RunEventArgs args) { return true; }
            public void Dispose() { }
        }

        internal sealed class ClashUpdater : IUpdater
        {
            public void Update(Widget widget, int flag) { }
        }
    }

    namespace Misnamed
    {
        internal sealed class ClashActor : IUpdater
        {
            public void Update(Widget widget, int flag) { }
        }

        internal sealed class ClashUpdater : IActor
        {
            public bool Run(RunEventArgs args) { return false; }
            public void Dispose() { }
        }
    }

    public class FactoryTests
    {
        private sealed class Actors : ActorFactory
        {
            public IActor In(Assembly assembly, string name) { return Create(assembly, name); }
        }

        private sealed class Updaters : UpdaterFactory
        {
            public IUpdater In(Assembly assembly, string name) { return Create(assembly, name); }
        }

        [Fact]
        public void CommandsGetTheActorAndUpdaterOfTheirName()
        {
            Assembly program = typeof(FactoryTests).Assembly;
            Assert.IsType<Named.ClashActor>(new Actors().In(program, "ClashActor"));
            Assert.IsType<Named.ClashUpdater>(new Updaters().In(program, "ClashUpdater"));
        }
    }
}
