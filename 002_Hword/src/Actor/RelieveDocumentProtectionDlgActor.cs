/*
 * Dialog actor with no custom behavior: OnPopup only forwards to the base, and the dialog-set and
 * engine-set update hooks are both empty.
 */
namespace Hword.Actor
{
    class RelieveDocumentProtectionDlgActor : HwordDlgActor
    {
        protected override int OnPopup(ref TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            return base.OnPopup(ref engineSet);
        }

        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
        }

        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
        }
    }
}
