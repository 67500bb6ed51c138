/*
 * Shows the slider, spin and label for each setting of the picture's current art effect and loads
 * their values from the frame's image effect set. OnUpdate first hides every child of the grid,
 * then looks up the art effect item set and its type. It reveals the transparency controls for
 * every type except BACKLIT, and then the one group of controls that matches the type. A group
 * stays hidden when its item is absent from the set, and a control that cannot be found ends the
 * update with the rest still hidden.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecParameterSetModule;
using System;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// Updater for a grid of art effect controls. It keeps no state between calls, so each update
    /// rebuilds visibility and values from the current frame.
    /// </summary>
    class PictureArtEffectUpdater : HslUpdater
    {
        /// <summary>
        /// Runs top to bottom with early returns. Hiding happens before any data is read, so every
        /// early return leaves the remaining controls hidden rather than showing stale ones.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
                return;

            Grid grid = widget as Grid;
            if (grid == null)
                return;

            // Hiding every child first means controls revealed for a previously selected art type
            // do not stay visible after the type changes; each branch below reveals only its own
            // controls.
            foreach(Talretec.Controls.Widgets.Widget cell in grid.Children)
            {
                cell.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hidden;
            }
            // With no current frame, the grid stays fully hidden.
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            // The image effect set comes from the frame's property cache. Here it is only
            // dereferenced, never disposed, unlike the art effect set taken from it below.
            TalretecParameterSet imageEffectSet = frame.PropertyCache.GetImageEffectSet();
            if (imageEffectSet == null)
                return;

            // ART_NO is the art effect entry inside the image effect set; without it no art effect
            // applies and every control stays hidden.
            if (!imageEffectSet.ItemExist((uint)ImageEffect.ART_NO))
            {
                imageEffectSet = null;
                return;
            }
            // GetItemSet yields the art effect's own set. That object is disposed when ART.Type is
            // absent and again after the last branch below.
            TalretecParameterSet artEffect = imageEffectSet.GetItemSet((uint)ImageEffect.ART_NO);
            if (artEffect == null)
            {
                imageEffectSet = null;
                return;
            }

            // Without ART.Type no branch can be chosen, so the set is released and the grid is
            // left hidden.
            if (!artEffect.ItemExist((uint)ART.Type))
            {
                artEffect.Dispose();
                artEffect = null;
                imageEffectSet = null;
                return;
            }
            // The type is kept as a uint and compared with ArtType values cast to int, so each
            // branch matches on the enum's numeric value.
            uint enumArt = (uint)artEffect.GetUInt((uint)ART.Type);
            // Every type other than BACKLIT gets the transparency controls when
            // Transparency_Percent exists, including a type that matches no branch below. For
            // example, MARKER shows transparency and marker size together, while BACKLIT shows
            // only its blur controls.
            if(enumArt != (int)ArtType.BACKLIT)
            {
                // ArtType.COLOR_TRANSPARENCY
                Slider transparencySlider = widget.Find("IDC_ArtTransparencySlider", true) as Slider;
                Spin transparencySpin = widget.Find("IDC_ArtTransparencySpin", true) as Spin;
                Label transparencyLabel = widget.Find("IDC_ArtTransparencyLabel", true) as Label;

                // If any of the three transparency controls cannot be found, the update stops
                // here, so none of the type-specific controls below are shown either.
                if (transparencySlider == null || transparencySpin == null || transparencyLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.Transparency_Percent))
                {
                    transparencySlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    transparencySpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    transparencyLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    // Transparency is stored as a fraction and shown as a percentage, so a stored
                    // 0.35 appears as 35 on both the slider and the spin. The settings in the
                    // branches below are copied without scaling.
                    transparencySlider.Value = artEffect.GetFloat((uint)ART.Transparency_Percent) * 100;
                    transparencySpin.Value = artEffect.GetFloat((uint)ART.Transparency_Percent) * 100;
                }
            }

            // From here one else-if chain picks at most one type; a type not listed keeps only the
            // transparency controls above. Each branch finds its controls by ID, returns if any is
            // missing, and reveals them with their value only when the matching item exists in the
            // set.
            if(enumArt == (int)ArtType.MARKER)
            {
                // Art_MarkerSize
                Slider markerSizeSlider = widget.Find("IDC_ArtMarkerSizeSlider", true) as Slider;
                Spin markerSizeSpin = widget.Find("IDC_ArtMarkerSizeSpin", true) as Spin;
                Label markerSizeLabel = widget.Find("IDC_ArtMarkerSizeLabel", true) as Label;

                // All three marker controls must exist. Otherwise the method returns before
                // showing them, and the art effect set is not reached by the disposal at the end.
                if (markerSizeSlider == null || markerSizeSpin == null || markerSizeLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.Marker_Size))
                {
                    markerSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    markerSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    markerSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    // Slider and spin receive the same value so the pair starts in agreement.
                    // GetUInt is called once per control rather than stored; a stored marker size
                    // of 12 shows as 12 on both.
                    markerSizeSlider.Value = artEffect.GetUInt((uint)ART.Marker_Size);
                    markerSizeSpin.Value = artEffect.GetUInt((uint)ART.Marker_Size);    
                }
            }
            else if(enumArt == (int)ArtType.PAINT_BRUSH)
            {
                // Art_PaintBrushSize
                Slider paintBrushSizeSlider = widget.Find("IDC_ArtPaintBrushSizeSlider", true) as Slider;
                Spin paintBrushSizeSpin = widget.Find("IDC_ArtPaintBrushSizeSpin", true) as Spin;
                Label paintBrushSizeLabel = widget.Find("IDC_ArtPaintBrushSizeLabel", true) as Label;

                // Paint brush size follows the same pattern as marker size: the slider, spin and
                // label must all be found, and they are revealed only when Paint_BrushSize is in
                // the set.
                if (paintBrushSizeSlider == null || paintBrushSizeSpin == null || paintBrushSizeLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.Paint_BrushSize))
                {
                    paintBrushSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    paintBrushSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    paintBrushSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    paintBrushSizeSlider.Value = artEffect.GetUInt((uint)ART.Paint_BrushSize);
                    paintBrushSizeSpin.Value = artEffect.GetUInt((uint)ART.Paint_BrushSize);
                }
            }
            else if(enumArt == (int)ArtType.POSTER_EDGES)
            {
                // Art_Intensity
                Slider IntensitySlider = widget.Find("IDC_ArtIntensitySlider", true) as Slider;
                Spin IntensitySpin = widget.Find("IDC_ArtIntensitySpin", true) as Spin;
                Label IntensityLabel = widget.Find("IDC_ArtIntensityLabel", true) as Label;

                // Intensity is handled completely before the frequency controls are looked up. If
                // a frequency control is then missing, the update stops with the intensity
                // controls already visible.
                if (IntensitySlider == null || IntensitySpin == null || IntensityLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.Intensity))
                {
                    IntensitySlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    IntensitySpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    IntensityLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    IntensitySlider.Value = artEffect.GetUInt((uint)ART.Intensity);
                    IntensitySpin.Value = artEffect.GetUInt((uint)ART.Intensity);
                }


                // Art_Frequency
                Slider FrequencySlider = widget.Find("IDC_ArtFrequencySlider", true) as Slider;
                Spin FrequencySpin = widget.Find("IDC_ArtFrequencySpin", true) as Spin;
                Label FrequencyLabel = widget.Find("IDC_ArtFrequencyLabel", true) as Label;

                if (FrequencySlider == null || FrequencySpin == null || FrequencyLabel == null)
                    return;
                // Intensity and frequency are separate items, so a set holding only Intensity
                // shows only the intensity group and leaves the frequency group hidden.
                if (artEffect.ItemExist((uint)ART.Poster_Frequency))
                {
                    FrequencySlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    FrequencySpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    FrequencyLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    FrequencySlider.Value = artEffect.GetUInt((uint)ART.Poster_Frequency);
                    FrequencySpin.Value = artEffect.GetUInt((uint)ART.Poster_Frequency);
                }

            }
            else if(enumArt == (int)ArtType.BACKLIT)
            {
                // Art_Blur
                Slider BlurSlider = widget.Find("IDC_ArtBlurSlider", true) as Slider;
                Spin BlurSpin = widget.Find("IDC_ArtBlurSpin", true) as Spin;
                Label BlurLabel = widget.Find("IDC_ArtBlurLabel", true) as Label;

                // BACKLIT reaches this branch without having shown transparency, so blur is the
                // only group that can become visible for it.
                if (BlurSlider == null || BlurSpin == null || BlurLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.Backlit_Blur))
                {
                    BlurSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    BlurSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    BlurLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    BlurSlider.Value = artEffect.GetUInt((uint)ART.Backlit_Blur);
                    BlurSpin.Value = artEffect.GetUInt((uint)ART.Backlit_Blur);
                }
            }
            else if(enumArt == (int)ArtType.PATCH_WORKING)
            {
                // Art_PatchWorkGridSize
                Slider PatchWorkGridSizeSlider = widget.Find("IDC_ArtPatchWorkGridSizeSlider", true) as Slider;
                Spin PatchWorkGridSizeSpin = widget.Find("IDC_ArtPatchWorkGridSizeSpin", true) as Spin;
                Label PatchWorkGridSizeLabel = widget.Find("IDC_ArtPatchWorkGridSizeLabel", true) as Label;
                if (PatchWorkGridSizeSlider == null || PatchWorkGridSizeSpin == null || PatchWorkGridSizeLabel == null)
                    return;
                // Unlike the poster edges branch, both groups are looked up before either is
                // shown. A missing blur control therefore keeps the grid size controls hidden as
                // well.
                Slider PatchWorkBlurSlider = widget.Find("IDC_ArtPatchWorkBlurSlider", true) as Slider;
                Spin PatchWorkBlurSpin = widget.Find("IDC_ArtPatchWorkBlurSpin", true) as Spin;
                Label PatchWorkBlurLabel = widget.Find("IDC_ArtPatchWorkBlurLabel", true) as Label;
                if (PatchWorkBlurSlider == null || PatchWorkBlurSpin == null || PatchWorkBlurLabel == null) return;
                
                if (artEffect.ItemExist((uint)ART.PaintPatch_GridSize))
                {
                    PatchWorkGridSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PatchWorkGridSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PatchWorkGridSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PatchWorkGridSizeSlider.Value = artEffect.GetUInt((uint)ART.PaintPatch_GridSize);
                    PatchWorkGridSizeSpin.Value = artEffect.GetUInt((uint)ART.PaintPatch_GridSize);
                }
                // Grid size and blur are independent items, so either can appear without the
                // other.
                if (artEffect.ItemExist((uint)ART.PaintPatch_Blur))
                {
                    PatchWorkBlurSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PatchWorkBlurSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PatchWorkBlurLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PatchWorkBlurSlider.Value = artEffect.GetUInt((uint)ART.PaintPatch_Blur);
                    PatchWorkBlurSpin.Value = artEffect.GetUInt((uint)ART.PaintPatch_Blur);
                }
            }
            else if(enumArt == (int)ArtType.FILM_GRAIN)
            {
                // Art_GrainSize
                Slider GrainSizeSlider = widget.Find("IDC_ArtFilmGrainSizeSlider", true) as Slider;
                Spin GrainSizeSpin = widget.Find("IDC_ArtFilmGrainSizeSpin", true) as Spin;
                Label GrainSizeLabel = widget.Find("IDC_ArtFilmGrainSizeLabel", true) as Label;

                // Film grain, glow, edge details and plastic wrap each reveal a single group in
                // the same way. The label is made visible first here, but the order has no effect
                // because all three change in the same call.
                if (GrainSizeSlider == null || GrainSizeSpin == null || GrainSizeLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.FilmGrain_Size))
                {
                    GrainSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    GrainSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    GrainSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    GrainSizeSlider.Value = artEffect.GetUInt((uint)ART.FilmGrain_Size);
                    GrainSizeSpin.Value = artEffect.GetUInt((uint)ART.FilmGrain_Size);
                }
            }
            else if(enumArt == (int)ArtType.GLOW)
            {
                // Art_Scaling
                Slider ScalingSlider = widget.Find("IDC_ArtScalingSlider", true) as Slider;
                Spin ScalingSpin = widget.Find("IDC_ArtScalingSpin", true) as Spin;
                Label ScalingLabel = widget.Find("IDC_ArtScalingLabel", true) as Label;

                // Glow_Scaling is read with GetUInt like the other whole-number settings and shown
                // unscaled.
                if (ScalingSlider == null || ScalingSpin == null || ScalingLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.Glow_Scaling))
                {
                    ScalingLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    ScalingSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    ScalingSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    ScalingSlider.Value = artEffect.GetUInt((uint)ART.Glow_Scaling);
                    ScalingSpin.Value = artEffect.GetUInt((uint)ART.Glow_Scaling);
                }
            }
            else if(enumArt == (int)ArtType.EDGE_DETAILS)
            {
                // Art_Detail
                Slider DetailSlider = widget.Find("IDC_ArtDetailSlider", true) as Slider;
                Spin DetailSpin = widget.Find("IDC_ArtDetailSpin", true) as Spin;
                Label DetailLabel = widget.Find("IDC_ArtDetailLabel", true) as Label;

                // Edge details has one group; if its controls are absent the update ends before
                // the art effect set is disposed.
                if (DetailSlider == null || DetailSpin == null || DetailLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.EdgeDetails_Detail))
                {
                    DetailLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    DetailSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    DetailSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    DetailSlider.Value = artEffect.GetUInt((uint)ART.EdgeDetails_Detail);
                    DetailSpin.Value = artEffect.GetUInt((uint)ART.EdgeDetails_Detail);
                }
            }
            else if(enumArt == (int)ArtType.PLASTIC_WRAP)
            {
                // Art_Smoothness
                Slider SmoothnessSlider = widget.Find("IDC_ArtSmoothnessSlider", true) as Slider;
                Spin SmoothnessSpin = widget.Find("IDC_ArtSmoothnessSpin", true) as Spin;
                Label SmoothnessLabel = widget.Find("IDC_ArtSmoothnessLabel", true) as Label;

                // Plastic wrap smoothness follows the single-group pattern: the controls are
                // found, then shown only when PlasticWrap_Smoothness is present.
                if (SmoothnessSlider == null || SmoothnessSpin == null || SmoothnessLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.PlasticWrap_Smoothness))
                {
                    SmoothnessLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    SmoothnessSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    SmoothnessSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    SmoothnessSlider.Value = artEffect.GetUInt((uint)ART.PlasticWrap_Smoothness);
                    SmoothnessSpin.Value = artEffect.GetUInt((uint)ART.PlasticWrap_Smoothness);
                }
            }
            else if(enumArt == (int)ArtType.CRISSCROSS_ETCHING)
            {
                // Art_Distance
                Slider DistanceSlider = widget.Find("IDC_ArtDistanceSlider", true) as Slider;
                Spin DistanceSpin = widget.Find("IDC_ArtDistanceSpin", true) as Spin;
                Label DistanceLabel = widget.Find("IDC_ArtDistanceLabel", true) as Label;


                if (DistanceSlider == null || DistanceSpin == null || DistanceLabel == null)
                    return;

                // Both distance and angle controls must be found before either is shown, so a
                // missing angle control also keeps distance hidden.
                Slider AngleSlider = widget.Find("IDC_ArtAngleSlider", true) as Slider;
                Spin AngleSpin = widget.Find("IDC_ArtAngleSpin", true) as Spin;
                Label AngleLabel = widget.Find("IDC_ArtAngleLabel", true) as Label;

                if (AngleSlider == null || AngleSpin == null || AngleLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.CrissCrossetching_Distance))
                {
                    DistanceLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    DistanceSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    DistanceSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    DistanceSlider.Value = artEffect.GetUInt((uint)ART.CrissCrossetching_Distance);
                    DistanceSpin.Value = artEffect.GetUInt((uint)ART.CrissCrossetching_Distance);
                }

                // Art_Angle
                if (artEffect.ItemExist((uint)ART.CrissCrossetching_Angle))
                {
                    AngleLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    AngleSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    AngleSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    // Angle is the only setting besides transparency that is read with GetFloat,
                    // and unlike transparency it is written unscaled, so 45.5 is shown as 45.5.
                    AngleSlider.Value = artEffect.GetFloat((uint)ART.CrissCrossetching_Angle);
                    AngleSpin.Value = artEffect.GetFloat((uint)ART.CrissCrossetching_Angle);
                }
            }
            else if(enumArt == (int)ArtType.PENCIL_SKETCH)
            {
                // Art_PrintOutFrequency
                Slider PrintOutFrequencySlider = widget.Find("IDC_ArtPrintOutFrequencySlider", true) as Slider;
                Spin PrintOutFrequencySpin = widget.Find("IDC_ArtPrintOutFrequencySpin", true) as Spin;
                Label PrintOutFrequencyLabel = widget.Find("IDC_ArtPrintOutFrequencyLabel", true) as Label;

                if (PrintOutFrequencySlider == null || PrintOutFrequencySpin == null || PrintOutFrequencyLabel == null)
                    return;
                // The item is PencilSketch_PrintFrequency while the controls use the
                // PrintOutFrequency IDs; both names must be changed together if either is renamed.
                if (artEffect.ItemExist((uint)ART.PencilSketch_PrintFrequency))
                {
                    PrintOutFrequencyLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PrintOutFrequencySlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PrintOutFrequencySpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PrintOutFrequencySlider.Value = artEffect.GetUInt((uint)ART.PencilSketch_PrintFrequency);
                    PrintOutFrequencySpin.Value = artEffect.GetUInt((uint)ART.PencilSketch_PrintFrequency);
                }
            }
            else if(enumArt == (int)ArtType.WATER_COLOR)
            {
                // Art_WaterColorRadius
                Slider WaterColorRadiusSlider = widget.Find("IDC_ArtWaterColorRadiusSlider", true) as Slider;
                Spin WaterColorRadiusSpin = widget.Find("IDC_ArtWaterColorRadiusSpin", true) as Spin;
                Label WaterColorRadiusLabel = widget.Find("IDC_ArtWaterColorRadiusLabel", true) as Label;

                if (WaterColorRadiusSlider == null || WaterColorRadiusSpin == null || WaterColorRadiusLabel == null)
                    return;
                // Radius and brush size controls are both required before anything in this branch
                // is shown.
                Slider BrushSizeSlider = widget.Find("IDC_ArtBrushSizeSlider", true) as Slider;
                Spin BrushSizeSpin = widget.Find("IDC_ArtBrushSizeSpin", true) as Spin;
                Label BrushSizeLabel = widget.Find("IDC_ArtBrushSizeLabel", true) as Label;

                if (BrushSizeSlider == null || BrushSizeSpin == null || BrushSizeLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.WaterColor_Radius))
                {
                    WaterColorRadiusSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    WaterColorRadiusSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    // Values are set before the label is revealed; the end state matches the other
                    // branches because both happen in the same call.
                    WaterColorRadiusSlider.Value = artEffect.GetUInt((uint)ART.WaterColor_Radius);
                    WaterColorRadiusSpin.Value = artEffect.GetUInt((uint)ART.WaterColor_Radius);
                    WaterColorRadiusLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }

                // Art_BrushSize
                if (artEffect.ItemExist((uint)ART.WaterColor_BrushSize))
                {
                    BrushSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    BrushSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    BrushSizeSlider.Value = artEffect.GetUInt((uint)ART.WaterColor_BrushSize);
                    BrushSizeSpin.Value = artEffect.GetUInt((uint)ART.WaterColor_BrushSize);
                    BrushSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }
            }
            else if(enumArt == (int)ArtType.COLORED_PENCIL)
            {
                // Art_PenciSketchBrushSize
                Slider PenciSketchBrushSizeSlider = widget.Find("IDC_ArtSketchBrushSizeSlider", true) as Slider;
                Spin PenciSketchBrushSizeSpin = widget.Find("IDC_ArtSketchBrushSizeSpin", true) as Spin;
                Label PenciSketchBrushSizeLabel = widget.Find("IDC_ArtSketchBrushSizeLabel", true) as Label;

                if (PenciSketchBrushSizeSlider == null || PenciSketchBrushSizeSpin == null || PenciSketchBrushSizeLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.PenciSketch_BrushSize))
                {
                    PenciSketchBrushSizeLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PenciSketchBrushSizeSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PenciSketchBrushSizeSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    PenciSketchBrushSizeSlider.Value = artEffect.GetUInt((uint)ART.PenciSketch_BrushSize);
                    PenciSketchBrushSizeSpin.Value = artEffect.GetUInt((uint)ART.PenciSketch_BrushSize);
                }

            }
            else if(enumArt == (int)ArtType.PASTELS)
            {
                // Art_Softness
                Slider SoftnessSlider = widget.Find("IDC_ArtSoftnessSlider", true) as Slider;
                Spin SoftnessSpin = widget.Find("IDC_ArtSoftnessSpin", true) as Spin;
                Label SoftnessLabel = widget.Find("IDC_ArtSoftnessLabel", true) as Label;

                if (SoftnessSlider == null || SoftnessSpin == null || SoftnessLabel == null)
                    return;
                // Softness and warmth controls are both looked up first; each group is then
                // revealed only if its own item exists.
                Slider WarmthSlider = widget.Find("IDC_ArtWarmthSlider", true) as Slider;
                Spin WarmthSpin = widget.Find("IDC_ArtWarmthSpin", true) as Spin;
                Label WarmthLabel = widget.Find("IDC_ArtWarmthLabel", true) as Label;

                if (WarmthSlider == null || WarmthSpin == null || WarmthLabel == null)
                    return;
                if (artEffect.ItemExist((uint)ART.Pastels_Softness))
                {
                    SoftnessLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    SoftnessSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    SoftnessSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    SoftnessSlider.Value = artEffect.GetUInt((uint)ART.Pastels_Softness);
                    SoftnessSpin.Value = artEffect.GetUInt((uint)ART.Pastels_Softness);
                }   
                // Art_Warmth
                if (artEffect.ItemExist((uint)ART.Pastels_Warmth))
                {
                    WarmthLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    WarmthSlider.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    WarmthSpin.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                    WarmthSlider.Value = artEffect.GetUInt((uint)ART.Pastels_Warmth);
                    WarmthSpin.Value = artEffect.GetUInt((uint)ART.Pastels_Warmth);
                }
            }

            // Reached only when every lookup succeeded. The art effect set is disposed and both
            // references are cleared, so nothing from this call is kept.
            artEffect.Dispose();
            artEffect = null;
            imageEffectSet = null;
        }
    }
}
