/*
 * Binds named frame commands to action IDs and looks commands up again by action ID. InitCommands
 * calls Set once per name. Set fetches the command from the engine's command manager, whose
 * factory yields MathEditorCommand objects, and writes the ID and dialog name onto it. GetCommand
 * reverses that mapping by scanning every registered command. Both directions go through
 * MathEditorApp.Instance.Engine, so they only work after InitInstance has built the engine and
 * installed this manager and the command factory.
 */
using System;
using Talretec.Frame;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace MathEditor
{
    /// <summary>
    /// Summary description for MathEditorCommandManager. 명령 이름에 기능 ID를 설정하고, 기능 ID로 명령을 찾는다
    /// </summary>
    internal sealed class MathEditorCommandManager : IAppCommandManager
    {
        public MathEditorCommandManager()
        {
        }

        /// <summary>
        /// Each Set overwrites ActionId and DlgName on a command that already exists. Only
        /// LineSpacingOptionDlg gets a dialog name; every other call leaves DlgName null. A command
        /// never named here keeps the default ActionId of 0.
        /// </summary>
        public void InitCommands()
        {
                Set("EqFontColor",          MathEditorAID.HNCAID_MATH_TEXT_COLOR);
                Set("EqZoomCombo",          MathEditorAID.HNCAID_MATH_ZOOM_RATIO);
                Set("InsertOk",             MathEditorAID.HNCAID_MATH_EXIT );
                Set("EqHelp",               MathEditorAID.HNCAID_MATH_HELPER);
                Set("" ,                    MathEditorAID.HNCAID_MATH_INPUT_CODE_TABLE);

                //서식
                Set("Bold",                 MathEditorAID.HNCAID_MATH_CHAR_SHAPE_BOLD);
                Set("Italic",               MathEditorAID.HNCAID_MATH_CHAR_SHAPE_ITALIC);
                Set("StrikeOut",            MathEditorAID.HNCAID_MATH_CHAR_SHAPE_STRIKEOUT);
                Set("Underline",            MathEditorAID.HNCAID_MATH_CHAR_SHAPE_UNDERLINE);

                Set("ParaLeft",             MathEditorAID.HNCAID_MATH_PARA_SHAPE_ALIGN_LEFT);
                Set("ParaCenter",           MathEditorAID.HNCAID_MATH_PARA_SHAPE_ALIGN_CENTER);             
                Set("ParaRight",            MathEditorAID.HNCAID_MATH_PARA_SHAPE_ALIGN_RIGHT);

                Set("LineSpacing115",       MathEditorAID.HNCAID_MATH_LINE_SPACING_115);
                Set("LineSpacing15",        MathEditorAID.HNCAID_MATH_LINE_SPACING_15);
                Set("LineSpacing1",         MathEditorAID.HNCAID_MATH_LINE_SPACING_1);
                Set("LineSpacing25",        MathEditorAID.HNCAID_MATH_LINE_SPACING_25);
                Set("LineSpacing2",         MathEditorAID.HNCAID_MATH_LINE_SPACING_2);
                Set("LineSpacing3",         MathEditorAID.HNCAID_MATH_LINE_SPACING_3);
                Set("LineSpacingOptionDlg", MathEditorAID.HNCAID_MATH_LINE_SPACING_OPTION, 0, "LineSpacingOptionDlg");

                Set("LineSpacingBack",      MathEditorAID.HNCAID_MATH_LINE_SPACING_BACK);                   // 개체 뒤로 보내기
                Set("LineSpacingFront",     MathEditorAID.HNCAID_MATH_LINE_SPACING_FRONT);                  // 개체 앞으로 보내기

                
                Set("EquationAccentUI",             MathEditorAID.HNCAID_MATH_INSERT_EQUATION_ACCENT_UI);
                Set("EquationDefaultUI",            MathEditorAID.HNCAID_MATH_INSERT_EQUATION_DEFAULT_UI);
                Set("EquationFractionUI",           MathEditorAID.HNCAID_MATH_INSERT_EQUATION_FRACTION_UI);
                Set("EquationFunctionUI",           MathEditorAID.HNCAID_MATH_INSERT_EQUATION_FUNCTION_UI);
                Set("EquationIntegralUI",           MathEditorAID.HNCAID_MATH_INSERT_EQUATION_INTEGRAL_UI);
                Set("EquationLargeOperatorUI",      MathEditorAID.HNCAID_MATH_INSERT_EQUATION_LARGEOPERATOR_UI);
                Set("EquationLimitAndLog",          MathEditorAID.HNCAID_MATH_INSERT_EQUATION_LIMITANDLOG_UI);
                Set("EquationMatrixUI",             MathEditorAID.HNCAID_MATH_INSERT_EQUATION_MATRIX_UI);
                Set("EquationOperatorUI",           MathEditorAID.HNCAID_MATH_INSERT_EQUATION_OPERATOR_UI);
                Set("EquationParenthesisUI",        MathEditorAID.HNCAID_MATH_INSERT_EQUATION_PARENTHESIS_UI);
                Set("EquationRadicalUI",            MathEditorAID.HNCAID_MATH_INSERT_EQUATION_RADICAL_UI);
                Set("EquationScriptUI",             MathEditorAID.HNCAID_MATH_INSERT_EQUATION_SCRIPT_UI);
                Set("EquationSymbolUI",             MathEditorAID.HNCAID_MATH_INSERT_EQUATION_SYMBOL_UI);
                
        }

        public void InitDelayCommands()
        {
        }

        /// <summary>
        /// Uses a linear search over all registered commands and returns the first one whose
        /// ActionId equals actionID. If two commands carry the same ID, the dictionary's
        /// enumeration order decides which one is returned. Returns null when nothing matches.
        /// </summary>
        public Command GetCommand(int actionID)
        {
            foreach (MathEditorCommand eachCommand in MathEditorApp.Instance.Engine.CommandManager.Commands.Values)
            {
                if(eachCommand != null)
                {
                    if (eachCommand.ActionId == actionID)
                    {
                        return (Command)eachCommand;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 기능 ID를 설정한다.
        /// </summary>
        private static void Set(String commandName, int actionID = -1, int parameterSetId = 0, string dlgName = null)
        {
            // The 'as' cast and the null check below turn an unknown name, or a command of another
            // type, into a silent no-op rather than an error.
            MathEditorCommand command = MathEditorApp.Instance.Engine.CommandManager.GetCommand(commandName) as MathEditorCommand;

            if (command != null)
            {
                // actionID is -1 when a caller omits it, and dlgName is null.
                command.ActionId = actionID;
                command.DlgName = dlgName;
            }
        }
    }
}
