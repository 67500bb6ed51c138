// Stand-in for the word processor engine's managed HwordEngineModule module (called members only; Set…/Get… values kept in memory).
namespace HwordEngineModule
{
    public partial class HwordSetId
    {
        public static global::HwordEngineModule.HWORDSETID_BORDERS_DIALOG HWORDSETID_BORDERS_DIALOG { get; set; }
        public object HWORDITID_BORDERS_BOTTOM { get; set; }
        public object HWORDITID_BORDERS_TOP { get; set; }
        public object HWORDITID_BORDERS_LEFT { get; set; }
        public object HWORDITID_BORDERS_RIGHT { get; set; }
        public object HWORDITID_BORDERS_NO { get; set; }
        public object HWORDITID_BORDERS_ALL { get; set; }
        public object HWORDITID_BORDERS_OUTSIDE { get; set; }
        public object HWORDITID_BORDERS_INSIDE { get; set; }
        public object HWORDITID_BORDERS_INSIDE_HORIZONTAL { get; set; }
        public object HWORDITID_BORDERS_INSIDE_VERTICAL { get; set; }
        public object HWORDITID_BORDERS_DIAGONAL_DOWN { get; set; }
        public object HWORDITID_BORDERS_DIAGONAL_UP { get; set; }
    }
    public partial class HWORDSETID_BORDERS_DIALOG
    {
        public object HWORDITID_BORDERS_BOTTOM { get; set; }
        public object HWORDITID_BORDERS_TOP { get; set; }
        public object HWORDITID_BORDERS_LEFT { get; set; }
        public object HWORDITID_BORDERS_RIGHT { get; set; }
        public object HWORDITID_BORDERS_NO { get; set; }
        public object HWORDITID_BORDERS_ALL { get; set; }
        public object HWORDITID_BORDERS_OUTSIDE { get; set; }
        public object HWORDITID_BORDERS_INSIDE { get; set; }
        public object HWORDITID_BORDERS_INSIDE_HORIZONTAL { get; set; }
        public object HWORDITID_BORDERS_INSIDE_VERTICAL { get; set; }
        public object HWORDITID_BORDERS_DIAGONAL_DOWN { get; set; }
        public object HWORDITID_BORDERS_DIAGONAL_UP { get; set; }
    }
}

