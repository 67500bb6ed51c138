namespace Hsl.App.Selection.Clip.Shape.Level3
{
    /// <summary>
    /// Placeholder objects of the slide-master layout: the number a placeholder command records
    /// as the last chosen layout object (HslUIHelper.SetLasterSlideMasterLayoutObject) and from
    /// which the create-placeholder actor derives the placeholder type and direction. They follow
    /// the generic create-placeholder number 34055.
    /// </summary>
    public static class MasterLayout
    {
        public enum Body
        {
            TALRETEC_P_MasterLayout_Body_ContentsPH = 34056,
            TALRETEC_P_MasterLayout_Body_VertContentsPH = 34057,
            TALRETEC_P_MasterLayout_Body_BodyPH = 34058,
            TALRETEC_P_MasterLayout_Body_VertBodyPH = 34059,
            TALRETEC_P_MasterLayout_Body_TablePH = 34060,
            TALRETEC_P_MasterLayout_Body_PicturePH = 34061,
            TALRETEC_P_MasterLayout_Body_MediaPH = 34062,
            TALRETEC_P_MasterLayout_Body_ClipArtPH = 34063,
            TALRETEC_P_MasterLayout_Body_ChartPH = 34064,
        }
    }
}
