/*
 * Maps the auto-average command to an error-handling actor with the formula-insert error key.
 */
namespace Hword.Actor.Table
{
	[HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.INSERT_AUTOAVERAGE)]
	internal class FormulaAvgAutoActor : HwordErrorMessageHandleActor
	{
		public FormulaAvgAutoActor()
		{
			base.ErrorMessageKey = "IDS_ErrFormulaInsert";
		}
	}
}
