/*
 * Shared base for text-effect sliders and spin boxes. On each update a subclass supplies the
 * parameter set through CreateTalretecParameterSet and the item id through SetId. IsApplyEffect
 * decides whether the effect is present, and GetValue reads the number shown. When the effect is
 * absent, the widget is disabled and a slider is reset to its minimum or a spin box is marked
 * don't-care.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextEffectBaseUpdater : HwordUpdater
    {
        /// <summary>
        /// Item id that IsApplyEffect and GetValue look up; each subclass sets it in its
        /// constructor.
        /// </summary>
        protected int SetId 
        {
            get; set;
        }        

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
           
            // The base implementation returns null, which IsApplyEffect treats as no effect.
            TalretecParameterSet set = CreateTalretecParameterSet(ref uiHelper);
 
            Talretec.Controls.Widgets.Slider slider = widget as Talretec.Controls.Widgets.Slider;
            Talretec.Controls.Widgets.Spin spin = widget as Talretec.Controls.Widgets.Spin;
            if (!IsApplyEffect(ref set))
            {
                widget.IsEnabled = false;
                if (slider != null)
                {
                    // Resetting to Min gives the disabled slider a defined position instead of a
                    // stale value.
                    slider.Cur = slider.Min;
                    return;
                }
                else if (spin != null)
                {
                    spin.IsDontCare = true;
                    return;
                }
            }

            double value = GetValue(ref set);
            if (slider != null)
            {
                slider.Cur = value;
                return;
            }
            else if (spin != null)
            {
                spin.Cur = value;
                return;
            }
            set.Dispose();
            set = null;
        }

        protected virtual TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            return null;
        }

        /// <summary>
        /// Reads the item as a float and returns 0 when it is missing. Subclasses whose item is
        /// read as an integer override this.
        /// </summary>
        protected virtual double GetValue(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            double result = 0;
            if (set.ItemExist(SetId))
            {
                result = set.GetFloat(SetId);
            }

            return result;
        }

        /// <summary>
        /// Treats the effect as applied only when a set exists and holds the SetId item.
        /// </summary>
        protected virtual bool IsApplyEffect(ref TalretecParameterSetModule.TalretecParameterSet set)
        {
            if (set == null)
            {
               return false;
            }
            if (set.ItemExist(SetId))
            {
                return true;
            }

            return false;
        }
    }
}
