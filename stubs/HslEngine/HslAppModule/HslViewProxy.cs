// Stand-in for the engine's view proxy: the managed face of a native document view and its rulers.
using System.Collections.Generic;

namespace HslAppModule
{
  public partial class HslViewProxy
  {
    /// <summary>The view's ruler of the given style, made on first use.</summary>
    public unsafe IHslRuler* GetNativeRuler(int style)
    {
      System.IntPtr ruler;
      if (!m_Rulers.TryGetValue(style, out ruler))
      {
        IHslRuler* native = Module1.New<IHslRuler>();
        native->Style = style;
        ruler = (System.IntPtr) native;
        m_Rulers[style] = ruler;
      }
      return (IHslRuler*) ruler;
    }
    private readonly Dictionary<int, System.IntPtr> m_Rulers = new Dictionary<int, System.IntPtr>();
  }
}
