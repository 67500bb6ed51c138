namespace Hsl.Actor.Insert
{
    /// <summary>
    /// Has no members of its own; its behaviour comes wholly from HslActor.
    /// </summary>
    class EquationEditorDlgActor : HslActor
    {
        public EquationEditorDlgActor()
        {
        }
    }
}
