/*
 * Converts between the engine's custom slide show parameters and the parameters of the dialog that
 * creates or edits a custom show. ToDlgSet must run before ToEngineSet. ToDlgSet keeps a clone of
 * the incoming engine set in CloneEngineSet, and ToEngineSet starts from that clone and replaces
 * only its CustomSlideShow entry with the dialog's slide IDs and name. Candidate slides, the show
 * index, the existing show's slide IDs and name, and the subset show names all flow one way into
 * the dialog set. The converter owns the clone and releases it in Dispose.
 */
using System;
using System.Text;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Controls.Widgets;
using HslAppModule;
using Talretec.Controls.Views;

namespace Hsl.Actor.SlideShow
{
    internal class CreateCustomShowDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Passes 0 as the dialog set id and the actor's SetId as the engine set id, so every
            // set the converter builds carries those ids.
            return new CreateCustomShowDlgParameterSetConvert(0, SetId);
        }

        class CreateCustomShowDlgParameterSetConvert : IParameterSetConverter, IDisposable
        {
            private int dlgSetId;
            private int engineSetId;
            /// <summary>
            /// Snapshot of the last engine set passed to ToDlgSet. It is null until then, and
            /// ToEngineSet uses it as the base of its result.
            /// </summary>
            private TalretecParameterSet CloneEngineSet;
            private bool disposed = false;
            public CreateCustomShowDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                // A full copy is kept so that engine values the dialog never sees still reach
                // ToEngineSet.
                CloneEngineSet = new TalretecParameterSet(engineSetId);
                engineSet.Clone(CloneEngineSet);
                TalretecParameterSet candidateSlideShow = engineSet.GetItemSet((int)ParameterSetId_SlideShowCustom.CandidateSlideShow);
                if (null != candidateSlideShow)
                {
                    TalretecParameterArray slides = candidateSlideShow.GetItemArray((int)ParameterSetId_CandidateSlideShow.Slides);
                    if (null != slides)
                    {
                        int length = slides.GetCount();
                        // Each candidate slide becomes a small set holding only its name and type
                        // at the same index, so the dialog list keeps the engine's order.
                        TalretecParameterArray setSlides = new TalretecParameterArray(length);
                        for (int i = 0; i < length; i++)
                        {
                            TalretecParameterSet slide = slides.GetItemSet(i);
                            TalretecParameterSet setSlide = new TalretecParameterSet((int)DlgSetId.CreateCustomShowDlg_CandidateInfo);
                            setSlide.SetString((int)DlgParameterSetId_CandidateInfo.SlideName, slide.GetString((int)ParameterSetId_Slide.SlideName));
                            setSlide.SetUInt((int)DlgParameterSetId_CandidateInfo.SlideType, (int)TalretecParameterType.Int32, slide.GetUInt((int)ParameterSetId_Slide.SlideType));
                            setSlides.SetItemSet(i, setSlide);
                        }
                        dlgSet.SetItemArray((int)CreateCustomShowDlgParameterSetId.CandidateSlideTexts, setSlides);
                    }
                }

                int slideShowIndex = engineSet.GetInt((int)ParameterSetId_SlideShowCustom.SlideShowIndex);
                dlgSet.SetInt((int)CreateCustomShowDlgParameterSetId.CustomSlideShowIndex, (int)TalretecParameterType.Int32, slideShowIndex);

                // -1 is the value the New handler in CustomShowDlgActor puts in SlideShowIndex.
                // With -1, no existing show's slide IDs or name are copied.
                if (slideShowIndex != -1)
                {
                    TalretecParameterSet customSlideShow = engineSet.GetItemSet((int)ParameterSetId_SlideShowCustom.CustomSlideShow);
                    if (null != customSlideShow)
                    {
                        TalretecParameterArray withSlideID = customSlideShow.GetItemArray((int)ParameterSetId_CustomSlideShow.SlideIDs);
                        if (null != withSlideID)
                        {
                            int length = withSlideID.GetCount();
                            TalretecParameterArray slideID = new TalretecParameterArray(length);
                            for (int i = 0; i < length; i++)
                            {
                                // Copies each slide ID by position, so the dialog array has the
                                // same count as the engine array.
                                slideID.SetUInt(i,8,withSlideID.GetUInt(i));
                            }
                            dlgSet.SetItemArray((int)CreateCustomShowDlgParameterSetId.SlideShowIDs, slideID);

                        }
                        // The name is copied even when the slide ID array is missing, as long as
                        // the custom show set itself exists.
                        dlgSet.SetString((int)CreateCustomShowDlgParameterSetId.SlideShowName, customSlideShow.GetString((int)ParameterSetId_CustomSlideShow.SlideShowName));
                    }
                }

                // Subset show names are copied whatever the index is, so the dialog receives them
                // for both new and edited shows.
                TalretecParameterSet subsetSlideShow = engineSet.GetItemSet((int)ParameterSetId_SlideShowCustom.SubsetSlideShow);
                if (null != subsetSlideShow)
                {
                    TalretecParameterArray subsets = subsetSlideShow.GetItemArray((int)ParameterSetId_SubsetSlideShow.Subsets);
                    if (null != subsets)
                    {
                        int length = subsets.GetCount();
                        TalretecParameterArray setSubsets = new TalretecParameterArray(length);
                        for (int i = 0; i < length; i++)
                        {
                            setSubsets.SetString(i, subsets.GetString(i));
                        }
                        dlgSet.SetItemArray((int)CreateCustomShowDlgParameterSetId.SubsetShowNames, setSubsets);
                    }
                }
                return dlgSet;
            }

            /// <summary>
            /// Returns an empty set with the engine id when ToDlgSet has not run yet. Otherwise it
            /// copies the snapshot. If the dialog produced a SlideShowIDs array, it then replaces
            /// the CustomSlideShow entry with a set holding the ID count, the show name and the
            /// IDs. Without SlideShowIDs, the snapshot copy comes back unchanged.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                if (null == CloneEngineSet)
                    return engineSet;

                CloneEngineSet.Clone(engineSet);
                TalretecParameterSet customSlideShow = new TalretecParameterSet((int)DlgSetId.CreateCustomShowDlg_Info);
                TalretecParameterArray withSlideIDs = dlgSet.GetItemArray((int)CreateCustomShowDlgParameterSetId.SlideShowIDs);
                if (null == withSlideIDs)
                    return engineSet;

                // The count is stored beside the array; for example, three chosen slides give a
                // count of 3 and a three-item ID array.
                customSlideShow.SetUInt((int)DlgParameterSetId_Info.SlideShowIDCount, (int)TalretecParameterType.Handle, withSlideIDs.GetCount());
                customSlideShow.SetString((int)DlgParameterSetId_Info.SlideShowName, dlgSet.GetString((int)CreateCustomShowDlgParameterSetId.SlideShowName));
                TalretecParameterArray slideShowIDs = new TalretecParameterArray(withSlideIDs.GetCount());
                // The IDs go into a new array filled by Clone, rather than attaching dlgSet's own
                // array to the engine set.
                withSlideIDs.Clone(slideShowIDs);
                customSlideShow.SetItemArray((int)DlgParameterSetId_Info.SlideShowIDs, slideShowIDs);
                engineSet.SetItemSet((int)ParameterSetId_SlideShowCustom.CustomSlideShow, customSlideShow);
                return engineSet;
            }

            public void Dispose()
            {
                Dispose(true);
            }

            /// <summary>
            /// The disposed flag makes repeated calls do nothing, and the snapshot is released only
            /// when disposing is true.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposed)
                    return;
                if (disposing)
                {
                    if (null != CloneEngineSet)
                        CloneEngineSet.Dispose();
                }
                disposed = true;
            }
        }
    }
}
