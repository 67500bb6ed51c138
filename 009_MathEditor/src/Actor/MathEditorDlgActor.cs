/*
 * Base for actors that show a ParameterSetDlg. Run checks the command, OnInit caches ActionId and
 * SetId and builds the dialog named by the command's DlgName, and OnRun hands a fresh parameter
 * set to OnPopup. OnPopup fills the dialog set, lets OnUpdateDlgSet adjust it, shows the dialog,
 * and after OK passes the result to OnUpdateEngineSet. With the default OnRun, Run returns true
 * only on OK in a modal dialog, and only then queues the main equation update.
 */
using System;
using System.Reflection;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace MathEditor.Actor
{
    abstract class MathEditorDlgActor : IActor
    {
        protected bool IsInit { get; set; }

        protected int ActionId { get; set; }

        protected int SetId { get; set; }

        protected ParameterSetDlg Dlg { get; set; }

        protected IParameterSetConverter ParameterSetConverter { get; set; }
        
        private bool isModeless;

        /// <summary>
        /// Setting true replaces Dlg with what DlgManager.RegisterModeless returns, so Dlg should
        /// already be built; the constructor's false assignment registers nothing.
        /// </summary>
        protected bool IsModeless
        {
            get { return isModeless; }
            set
            {
                isModeless = value;
                if (value)
                {
                    Dlg = MathEditorApp.Instance.Engine.ControlEngine.DlgManager.RegisterModeless(Dlg) as ParameterSetDlg;
                }
            }
        }
        
        protected TalretecParameterSet EngineSet { get; set; }
        
        protected MathEditorDlgActor()
        {
            IsInit = false;
            Dlg = null;
            ActionId = -1;
            SetId = -1;
            IsModeless = false;
        }
        
        public virtual bool Run(RunEventArgs args)
        {
            if (args.Command == null && !(args.Command is MathEditorCommand))
            {
                return false;
            }

            if (!Init(args.Command as MathEditorCommand))
            {
                return false;
            }

            bool result = OnRun(args);

            if (result)
            {

                MathEditorApp.UpdaterManager.Update(
                  (int)MathEditorApp.UpdaterID.aIDU_EQUATION_MAIN,
                  Talretec.Controls.Views.FrameWindow.UpdatePriority.High);
            }
            return result;
        }

        public void Dispose()
        {
        }

        public bool Init(MathEditorCommand command)
        {
            if (command == null)
            {
                return false;
            }

            return OnInit(command);
        }
        
        protected virtual bool OnInit(MathEditorCommand command)
        {
            if (IsInit)
            {
                return true;
            }
            
            // ActionId and SetId are refreshed from the command each time a dialog is built.
            ActionId = command.ActionId;
            SetId = command.ParameterSetId;

            // The dialog is created when OnInit runs while IsInit is false.
            Dlg = DlgCreate(MathEditorApp.Instance.Engine.ControlEngine, Assembly.GetExecutingAssembly(),
                command.DlgName);

            IsInit = true;
            return true;
        }

        /// <summary>
        /// Scans every type in the assembly for a simple name equal to dlgName and constructs it
        /// with the engine. The first match that is a ParameterSetDlg is returned, or null when
        /// none matches. Activator.CreateInstance throws if a matched type has no constructor
        /// taking the engine.
        /// </summary>
        protected ParameterSetDlg DlgCreate(Engine engine, Assembly assembly, string dlgName)
        {
            if (assembly == null)
            {
                return null;
            }

            Type[] types = assembly.GetTypes();
            foreach (Type type in types)
            {
                if (type.Name != dlgName)
                {
                    continue;
                }
                
                object dlg = Activator.CreateInstance(type, new object[] { engine });
                if (!(dlg is ParameterSetDlg))
                {
                    continue;
                }
                return dlg as ParameterSetDlg;
            }

            return null;
        }

        protected virtual bool OnRun(RunEventArgs args)
        {
            // A modeless dialog makes OnPopup return 0, so Run reports false and skips the update.
            TalretecParameterSet engineSet = new TalretecParameterSet(0);
            int result = OnPopup(ref engineSet);
            return result == 1;
        }
                        
        protected virtual int OnPopup(ref TalretecParameterSet engineSet)
        {
            // A dialog that could not be created makes the run report 0 without showing anything.
            if (Dlg == null)
            {
                return 0;
            }

            bool useEngineSet = true;
            if (engineSet == null)
            {
                useEngineSet = false;
            }

            // EngineSet keeps the set as passed in, before any conversion.
            EngineSet = engineSet;

            if (useEngineSet)
            {
                // Without a converter, the dialog edits the engine set itself. With one, it edits
                // the set that ToDlgSet returns; the passed-in set is then disposed and the
                // caller's variable is set to null.
                if(ParameterSetConverter == null)
                {
                    Dlg.Set = engineSet;
                }
                else
                {
                    Dlg.Set = ParameterSetConverter.ToDlgSet(engineSet);

                    if (engineSet != null)
                    {
                        engineSet.Dispose();
                        engineSet = null;
                    }
                }
            }
            else
            {
                Dlg.Set = new TalretecParameterSet(0);
            }

            OnUpdateDlgSet(Dlg.Set);

            int result = 0;
            // A modeless dialog is shown and result stays 0; Dlg, IsInit and ParameterSetConverter
            // are left as they are.
            if (IsModeless)
            {
                Dlg.Show();
            }
            else
            {
                bool? returnValue = Dlg.ShowDialog();

                // Only an explicit true from ShowDialog counts as OK; false or null leaves result
                // at 0 and skips OnUpdateEngineSet.
                if (returnValue != null && (bool)returnValue)
                {
                    result = 1;
                    if (useEngineSet)
                    {
                        // Without a converter, engineSet now refers to the dialog's edited set,
                        // which is detached from Dlg before Dlg is disposed below.
                        if (ParameterSetConverter == null)
                        {
                            engineSet = Dlg.Set;
                            Dlg.Set = null;
                        }
                        else
                        {
                            engineSet = ParameterSetConverter.ToEngineSet(Dlg.Set);
                        }

                        OnUpdateEngineSet(engineSet);
                    }
                }

                // The converter is cleared after each modal run, so a subclass must assign it
                // again before the next one.
                ParameterSetConverter = null;
                // A modal dialog is disposed after every run, and IsInit is cleared so a later
                // Run creates a new Dlg.
                Dlg.Dispose();
                IsInit = false;
            }

            return result;
        }

        /// <summary>
        /// Hook for adjusting the dialog set before the dialog is shown; the base leaves it
        /// unchanged.
        /// </summary>
        protected virtual void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            return;
        }

        /// <summary>
        /// Hook called only after OK in a modal dialog, and only when a set was passed in.
        /// </summary>
        protected virtual void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            return;
        }

        #region Dialog 용 Actor. 이건 Dlg 상속받아야하니 여기다 놔둠..

        /// <summary>
        /// OnRun opens the equation help page through HelpUtil without showing Dlg, and always
        /// returns true.
        /// </summary>
        class EqHelpActor : MathEditorDlgActor
        {
            protected override bool OnRun(RunEventArgs args)
            {
                string appName = MathEditorApp.Instance.AppName;
                string htmlFileName = "/insert/equation/equation.htm";                

                // The path is ExeDir followed by Resource, the app name and a trailing backslash.
                string localisedCHMFullPath = string.Format("{0}Resource\\{1}\\", PathManager.ExeDir, appName);

                HelpUtil.DoDlgHelp(MathEditorApp.Instance.Engine.ControlEngine,
                                   htmlFileName,
                                   appName,
                                   localisedCHMFullPath);

                return true;
            }
        }

        #endregion
    }
}
