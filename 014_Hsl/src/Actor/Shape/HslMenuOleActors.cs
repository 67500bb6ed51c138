/*
 * Defines sixteen OLE verb actors that share one run path. Each subclass returns a fixed command
 * value, which OnRun passes to the current frame's ProcessOleCmdMsg; that call's result becomes
 * the run's result. The values run consecutively from 24080 for OleVerb00 to 24095 for OleVerb0F.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.Shape {
  abstract class OleVerbActor : HslFrameActor {
    /// <summary>
    /// Subclasses return the command value for their verb.
    /// </summary>
    protected abstract int GetVerbIndex();

    protected override bool OnRun(Talretec.Controls.RunEventArgs args) {
      return HslApp.Instance.Current.ProcessOleCmdMsg(GetVerbIndex());
    }
  }

  /// <summary>
  /// The class-name suffix read as hex is added to 24080, so OleVerb0A gives 24090 and OleVerb0F
  /// gives 24095.
  /// </summary>
  class OleVerb00Actor : OleVerbActor { protected override int GetVerbIndex() { return 24080; } }
  class OleVerb01Actor : OleVerbActor { protected override int GetVerbIndex() { return 24081; } }
  class OleVerb02Actor : OleVerbActor { protected override int GetVerbIndex() { return 24082; } }
  class OleVerb03Actor : OleVerbActor { protected override int GetVerbIndex() { return 24083; } }
  class OleVerb04Actor : OleVerbActor { protected override int GetVerbIndex() { return 24084; } }
  class OleVerb05Actor : OleVerbActor { protected override int GetVerbIndex() { return 24085; } }
  class OleVerb06Actor : OleVerbActor { protected override int GetVerbIndex() { return 24086; } }
  class OleVerb07Actor : OleVerbActor { protected override int GetVerbIndex() { return 24087; } }
  class OleVerb08Actor : OleVerbActor { protected override int GetVerbIndex() { return 24088; } }
  class OleVerb09Actor : OleVerbActor { protected override int GetVerbIndex() { return 24089; } }
  class OleVerb0AActor : OleVerbActor { protected override int GetVerbIndex() { return 24090; } }
  class OleVerb0BActor : OleVerbActor { protected override int GetVerbIndex() { return 24091; } }
  class OleVerb0CActor : OleVerbActor { protected override int GetVerbIndex() { return 24092; } }
  class OleVerb0DActor : OleVerbActor { protected override int GetVerbIndex() { return 24093; } }
  class OleVerb0EActor : OleVerbActor { protected override int GetVerbIndex() { return 24094; } }
  class OleVerb0FActor : OleVerbActor { protected override int GetVerbIndex() { return 24095; } }


}
