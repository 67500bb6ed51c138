/*
 * Maps the auto-product command to an error-handling actor with the formula-insert error key.
 */
namespace Hword.Actor.Table
{
	[HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.INSERT_AUTOPRODUCT)]
	internal class FormulaProAutoActor : HwordErrorMessageHandleActor
	{
		public FormulaProAutoActor()
		{
			base.ErrorMessageKey = "IDS_ErrFormulaInsert";
		}
	}
}
