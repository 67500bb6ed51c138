namespace MathEditor
{
    /// <summary>
    /// Codes the editor's actors pass on: R_ALL refreshes every widget of the frame (the "All"
    /// update flag); the W_EQUATION_*_UI codes name a preset gallery to the engine, by its
    /// command's action id.
    /// </summary>
    internal enum UpdateCode
    {
        R_ALL = Updater.MathEditorUpdateFlag.All,

        W_EQUATION_DEFAULT_UI = MathEditorAID.HNCAID_MATH_INSERT_EQUATION_DEFAULT_UI,
        W_EQUATION_SYMBOL_UI = MathEditorAID.HNCAID_MATH_INSERT_EQUATION_SYMBOL_UI,
        W_EQUATION_FRACTION_UI = MathEditorAID.HNCAID_MATH_INSERT_EQUATION_FRACTION_UI,
        W_EQUATION_SCRIPT_UI = MathEditorAID.HNCAID_MATH_INSERT_EQUATION_SCRIPT_UI,
        W_EQUATION_RADICAL_UI = MathEditorAID.HNCAID_MATH_INSERT_EQUATION_RADICAL_UI,
        W_EQUATION_INTEGRAL_UI = MathEditorAID.HNCAID_MATH_INSERT_EQUATION_INTEGRAL_UI,
    }
}
