// Stand-in for the engine's mouse-mode enum (the view's drag behaviour), numbered as the program's Hword.MouseHandlerType.
namespace HwordAppModule
{
    public enum MouseHandlerType
    {
        MOUSE_NORMAL = 0,
        DragToSmartSearch = 1,
    }
}
