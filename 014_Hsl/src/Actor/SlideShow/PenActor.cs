/*
 * Declares the slide-show ink actors: empty pen and eraser subclasses, a pen color picker whose
 * OnRun only defers to the base, and a width list that turns a list position into a pen width set.
 */
namespace Hsl.Actor.SlideShow
{
    class InkPenActor : HslActor
    {
    }

    class InkSignPenActor : HslActor
    {
    }

    class InkMarkerSignPenActor : HslActor
    {
    }

    class InkMarkerPenActor : HslActor
    {
    }

    class InkEraseActor : HslActor
    {
    }

    class InkEraserActor : HslActor
    {
    }

    class InkColorActor : HslColorPickerActor
    {
        public InkColorActor()
            : base(Define.HslDef.HslFrameProperty.HSL_PROPERTY_NONE)
        {
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return base.OnRun(args);
        }
    }


    class ShowPenWidthStyleListActor : HslSelectEditableActor
    {
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Widths are in points, indexed by list position: index 3 gives 1.0 pt and index 9
            // gives 24.0 pt. groupIndex is not used.
            float[] arrayWidth = new float[]{ 0.25f,0.5f,0.75f,1.0f,
											1.5f,2.25f,3.0f,4.5f,6.0f,24.0f};
            // A position outside 0 to 9 returns null instead of a set.
            if (itemIndex < 0 || itemIndex >= arrayWidth.Length)
            {
                return null;
            }

            TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            // The point width is converted to logical units with EMU_PER_INCH before it is stored
            // under HSL_PEN_WIDTH.
            float realWidth = Talretec.Office.Util.UnitConverter.PtToLogical(arrayWidth[itemIndex], Talretec.Office.OfficeDef.EMU_PER_INCH);
            set.SetFloat((int)Define.HslDef.PenSetId.HSL_PEN_WIDTH, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_FLOAT, realWidth);
            return set;
        }
    }
}
