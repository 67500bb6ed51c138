/*
 * Declares empty HslActor subclasses for showing, adding, editing, copying, inserting and removing
 * slide-show memos. None adds any behavior.
 */
using Hsl.Define;

namespace Hsl.Actor.SlideShow
{
    class ShowVisibleMemoActor : HslActor
    {
    }

    class ShowAddMemoActor : HslActor
    {
    }
    class ShowEditMemoActor : HslActor
    {
    }

    class ShowCopyMemoActor : HslActor
    {

    }

    class ShowInsertMemoActor : HslActor
    {
    }

    class ShowRemoveMemoActor : HslActor
    {
    }

}
