/*
 * Groups small dialog actors for table editing: splitting and deleting cells, inserting tables and
 * cells, and inserting or updating formulas. Most build a ParameterSetConverter that links dialog
 * items to engine items numbered from 512 up. They then adjust values through the OnUpdateDlgSet
 * and OnUpdateEngineSet hooks. InsertTableDlgActor also overrides Run so that, when the table
 * selection state is 5, the TextToTable actor runs instead of the dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hword.Actor.Table
{
    class SplitCellDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Dialog items 0 and 1 link to engine items 512 and 513, both with type 5, using
            // ConvertDir.DirAllAttr.
            ParameterSetConverter cvt = new ParameterSetConverter(0, SetId);
            cvt.Add(0, 5, 512, 5, false, ParameterSetConverter.ConvertDir.DirAllAttr);
            cvt.Add(1, 5, 513, 5, false, ParameterSetConverter.ConvertDir.DirAllAttr);
            return cvt;
        }

        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            // Dialog items 0 and 1 always get 2 and 1 here, whatever the engine set held.
            dlgSet.SetInt(0, 5, 2);
            dlgSet.SetInt(1, 5, 1);
        }

        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            base.OnUpdateEngineSet(engineSet);
        }
    }

    class DeleteCellDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter cvt = new ParameterSetConverter(0, SetId);
            cvt.Add(0, 5, 512, 5, false, ParameterSetConverter.ConvertDir.DirAllAttr);
            return cvt;
        }
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            dlgSet.SetInt(0, 5, 0);
        }

        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            // The engine value is one above the dialog choice, so choice 0 is sent as 1; nothing
            // changes when 512 is missing.
            if (engineSet.ItemExist(512))
            {
                int nValue = engineSet.GetInt(512);
                engineSet.SetInt(512, 5, nValue + 1);
            }
        }
    }

    class InsertTableDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter cvt = new ParameterSetConverter(0, SetId);
            cvt.Add(0, 5, 512, 5, false, ParameterSetConverter.ConvertDir.DirAllAttr);
            cvt.Add(1, 5, 513, 5, false, ParameterSetConverter.ConvertDir.DirAllAttr);
            cvt.Add(2, 5, 514, 5, false, ParameterSetConverter.ConvertDir.DirAllAttr);
            cvt.Add(4, 5, 515, 5, false, ParameterSetConverter.ConvertDir.DirAllAttr);
            cvt.Add(5, 5, 516, 5, false, ParameterSetConverter.ConvertDir.DirAllAttr);
            return cvt;
        }

        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            // Integer division by 1000: 2500 becomes 2 and 999 becomes 0. Values of -1 or below
            // pass unchanged.
            if (engineSet.ItemExist(515))
            {
                int value = engineSet.GetInt(515);
                if (value > -1)
                {
                    engineSet.SetInt(515, 5, value / 1000);
                }
            }
        }

        /// <summary>
        /// A press of the button "InsertTableButton2Part" fails when there is no frame. It also
        /// fails when the marker cannot insert a table and the selection state is not 5. For any
        /// sender, state 5 runs TextToTable; otherwise the base dialog runs.
        /// </summary>
        public override bool Run(RunEventArgs args)
        {
            Button btn = args.Sender as Button;
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null != btn && btn.Id == "InsertTableButton2Part")
            {
                if (null == frame)
                {
                    return false;
                }

                // 当前所在段落不能执行插入表格的时候
                if (!frame.Marker.CanInsertTable())
                {
                    if (5 == frame.Marker.GetTableSelectionState())
                    {
                        // Passes null arguments to the TextToTable actor and returns its result.
                        return HwordApp.ActorManager.Run("TextToTable", null);
                    }
                    return false;
                }
            }

            if (null != frame && 5 == frame.Marker.GetTableSelectionState())
            {
                return HwordApp.ActorManager.Run("TextToTable", null);
            }
            return base.Run(args);
        }
    }

    /// <summary>
    /// Inherits everything from InsertTableDlgActor, including the TextToTable redirect and the
    /// division of item 515.
    /// </summary>
    class InsertTableMakeDlgActor : InsertTableDlgActor
    {
    }

    class InsertCellActor : HwordDlgActor
    {
    }

    class InsertFormulaDlgActor : HwordDlgActor
    {
        protected override bool OnInit(HwordCommand command)
        {
            IsModeless = false;
            return base.OnInit(command);
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter cvt = new ParameterSetConverter(0, SetId);
            // Dialog items 0 and 3 link to engine items 512 and 513 with type 1, unlike the type-5
            // links of the other actors here.
            cvt.Add(0, 1, 512, 1,
                false, ParameterSetConverter.ConvertDir.DirAllAttr);
            cvt.Add(3, 1, 513, 1, false, ParameterSetConverter.ConvertDir.DirAllAttr);

            return cvt;
        }

        /// <summary>
        /// The empty override keeps the base implementation from running for this actor.
        /// </summary>
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {

        }
        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            engineSet.ItemExist(512);
            engineSet.ItemExist(513);
        }
    }

    class UpdateFormulaDlgActor : HwordDlgActor
    {
        protected override bool OnInit(HwordCommand command)
        {
            IsModeless = false;
            return base.OnInit(command);
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Same links as InsertFormulaDlgActor, but this actor keeps the base update hooks.
            ParameterSetConverter cvt = new ParameterSetConverter(0, SetId);
            cvt.Add(0, 1, 512, 1,
                    false, ParameterSetConverter.ConvertDir.DirAllAttr);
            cvt.Add(3, 1, 513, 1, false, ParameterSetConverter.ConvertDir.DirAllAttr);

            return cvt;
        }
    }
}
