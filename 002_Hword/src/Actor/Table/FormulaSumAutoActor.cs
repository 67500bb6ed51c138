/*
 * Maps the auto-sum command to an error-handling actor with the formula-insert error key.
 */
namespace Hword.Actor.Table
{
	[HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.INSERT_AUTOSUM)]
	internal class FormulaSumAutoActor : HwordErrorMessageHandleActor
	{
		public FormulaSumAutoActor()
		{
			base.ErrorMessageKey = "IDS_ErrFormulaInsert";
		}
	}
}
