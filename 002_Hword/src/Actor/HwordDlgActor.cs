using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    /// <summary>
    /// Base of the actors that show a parameter-set dialog: the dialog named by the command is
    /// created, filled from the engine set (through the converter when there is one), and on OK its
    /// set goes back to the engine set that Execute hands to the action.
    /// </summary>
    public abstract class HwordDlgActor : HwordActor
    {
        private bool isModeless;

        protected ParameterSetDlg Dlg { get; set; }

        /// <summary>
        /// Converts between the engine's set and the dialog's; null when both use the same set.
        /// </summary>
        protected ParameterSetConverter ParameterSetConverter { get; set; }

        protected TalretecParameterSet EngineSet { get; set; }

        /// <summary>
        /// A modeless dialog is registered with the dialog manager, which keeps one per name.
        /// </summary>
        protected bool IsModeless
        {
            get
            {
                return isModeless;
            }
            set
            {
                isModeless = value;
                if (value && Dlg != null)
                {
                    Dlg = HwordApp.ControlEngine.DlgManager.RegisterModeless(Dlg) as ParameterSetDlg;
                }
            }
        }

        protected HwordDlgActor()
        {
            ActionId = -1;
            SetId = -1;
        }

        protected override bool OnInit(HwordCommand command)
        {
            if (IsInit)
            {
                return true;
            }
            if (!base.OnInit(command))
            {
                return false;
            }
            // A command that names no dialog runs an actor that shows its own (a file or system
            // dialog in OnPopup), or none.
            if (Dlg == null && !string.IsNullOrEmpty(command.DlgName))
            {
                Dlg = new DlgFactory(HwordApp.ControlEngine).Create(command.DlgName);
                if (Dlg == null)
                {
                    return false;
                }
            }
            IParameterSetConverter converter = OnCreateParameterSetConverter();
            ParameterSetConverter = converter as ParameterSetConverter ?? (converter == null ? null : new ConverterAdapter(converter));
            return true;
        }

        protected virtual IParameterSetConverter OnCreateParameterSetConverter()
        {
            return null;
        }

        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            bool result = base.OnGetDefault(ref set);
            if (!result)
            {
                CloseDlg();
            }
            return result;
        }

        protected override int OnModify(ref TalretecParameterSet set)
        {
            int result = OnPopup(ref set);
            CloseDlg();
            return result;
        }

        /// <summary>
        /// Shows the dialog on the engine set; returns OK (1) when the user confirmed, 0 otherwise.
        /// A modeless dialog is only shown and returns 0, so nothing is executed now.
        /// </summary>
        protected virtual int OnPopup(ref TalretecParameterSet engineSet)
        {
            if (Dlg == null)
            {
                return 0;
            }
            bool isUseParams = engineSet != null;
            EngineSet = engineSet;
            if (isUseParams)
            {
                Dlg.Set = ParameterSetConverter == null ? engineSet : ParameterSetConverter.ToDlgSet(engineSet);
            }
            else
            {
                Dlg.Set = new TalretecParameterSet(0);
            }
            OnUpdateDlgSet(Dlg.Set);

            if (IsModeless)
            {
                Dlg.Show();
                return 0;
            }

            int result = 0;
            bool? confirmed = Dlg.ShowDialog();
            if (confirmed == true)
            {
                result = (int)ParameterSetDlg.DialogResults.OK;
                if (isUseParams)
                {
                    if (ParameterSetConverter == null)
                    {
                        engineSet = Dlg.Set;
                        Dlg.Set = null;
                    }
                    else
                    {
                        TalretecParameterSet converted = ParameterSetConverter.ToEngineSet(Dlg.Set);
                        if (engineSet.GetSetID() != converted.GetSetID())
                        {
                            engineSet = converted;
                        }
                        else
                        {
                            engineSet.Merge(converted);
                            converted.Dispose();
                        }
                    }
                    OnUpdateEngineSet(engineSet);
                }
            }
            Dlg.Dispose();
            return result;
        }

        protected virtual void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
        }

        protected virtual void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
        }

        /// <summary>
        /// Lets a converter that only implements the interface stand where the actors expect the
        /// framework's converter class.
        /// </summary>
        private sealed class ConverterAdapter : ParameterSetConverter
        {
            private readonly IParameterSetConverter inner;

            public ConverterAdapter(IParameterSetConverter inner)
                : base(0, 0)
            {
                this.inner = inner;
            }

            public override TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                return inner.ToDlgSet(engineSet);
            }

            public override TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                return inner.ToEngineSet(dlgSet);
            }
        }

        private void CloseDlg()
        {
            if (Dlg != null && !Dlg.IsDisposed && !Dlg.IsModeless)
            {
                Dlg.Close();
                Dlg.Dispose();
            }
        }
    }
}
