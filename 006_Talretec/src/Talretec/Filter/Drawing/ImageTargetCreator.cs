/*
 * Supplies relationship targets for images by asking the shared ImageSaveManager for a file name
 * and placing that name under a media folder one level up.
 */
using System;

namespace Talretec.Filter.Drawing
{
    internal static class RelationshipType
    {
        /// <summary>
        /// The Office Open XML relationship type string for image parts.
        /// </summary>
        public static string Image = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
    }

    internal sealed class ImageTargetCreator : Relationships.TargetCreator
    {
        // ------------------------------------------------------------------
        #region static 변수.
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 변수.
        private readonly ImageSaveManager imageSaveManager;
        #endregion
        // ------------------------------------------------------------------
        #region 프로퍼티.
        private ImageSaveManager ImageSaveManager
        {
            get
            {
                return this.imageSaveManager;
            }
        }
        #endregion
        // ------------------------------------------------------------------
        #region 생성자 & 삭제자.
        private ImageTargetCreator(ImageSaveManager manager)
        {
            Talretec.Base.Type.Debug.AssertThrow(manager != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            this.imageSaveManager = manager;
        }
        #endregion
        // ------------------------------------------------------------------
        #region static 메서드.
        public static ImageTargetCreator Create(ImageSaveManager manager)
        {
            return new ImageTargetCreator(manager);
        }
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 메서드
        public string CreateName(object relatedObject, int typeCount)
        {
            // Any relatedObject that is not a BinarySource, including null, fails this assertion.
            Talretec.Base.Type.Debug.AssertThrow(relatedObject is Talretec.Model.Drawing.BinarySource, Talretec.Base.Type.ErrorCode.InvalidArgument);

            // typeCount is ignored, so the target depends only on the image name registry; for a
            // first image with FileExt ".png" the result is ../media/image1.png. The call
            // registers the source with the manager as a side effect, and Relationships.Add only
            // calls it for objects it has not already recorded.
            return @"../media/" + this.ImageSaveManager.GetName(relatedObject as Talretec.Model.Drawing.BinarySource);
        }
        #endregion
        // ------------------------------------------------------------------
        #region event 처리부.
        #endregion
        // ------------------------------------------------------------------
    }
}
