// Stand-in for the native Windows and engine types that the HslAppModule engine functions take (global namespace, as in the engine).
public struct HWND__
{
}

public struct HINSTANCE__
{
}

/// <summary>The native parameter set behind a managed TalretecParameterSet.</summary>
public struct CTalretecParameterSet
{
}

namespace std
{
  /// <summary>A vector of 4-byte entries, as its begin and end addresses.</summary>
  public struct gc
  {
    public uint Begin;
    public uint End;
  }
}
