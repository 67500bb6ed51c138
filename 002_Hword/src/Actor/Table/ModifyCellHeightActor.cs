/*
 * Turns a number typed into the cell-height editor into a parameter set. The double is narrowed to
 * float and stored as item 527 of a new set built with this actor's SetId.
 */
namespace Hword.Actor.Table
{
    /// <summary>
    /// 修改单元格高度Actor
    /// </summary>
    [HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.TABLE_EDIT_CELL_HEIGHT)]
    internal class ModifyCellHeightActor : HwordNumberEditableActor
    {
        #region HwordNumberEditableActor 成员

        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSetModule.TalretecParameterSet parameterSet =
                new TalretecParameterSetModule.TalretecParameterSet(this.SetId);
            // Narrowing to float can drop digits beyond float precision.
            parameterSet.SetFloat(527,
                10, (float)value);
            return parameterSet;
        }

        #endregion
    }
}
