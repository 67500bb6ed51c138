
/*
 * Declares one actor per equation toolbar group, each bound by its attribute to a frame command
 * number from 37133 to 37145. Every OnRun passes that same number to the inherited OnRunGroupItem.
 * Every class except EquationDefaultUIActor overrides OnGetGroupIndex to turn a control id string
 * into a zero-based group position, with -1 for any id it does not list. The mappings belong to
 * each class, so the same id can sit at different positions in different actors.
 */
namespace Hword.Actor.Equation
{
    /// <summary>
    /// The command number in this attribute is repeated as the literal in OnRun, so the two must be
    /// changed together or the actor will run another command's group.
    /// </summary>
    [HwordActorType(HwordActorType.Frame, HwordCommand = 37133)]
    class EquationDefaultUIActor : EquationEditorActor
    {
        /// <summary>
        /// This actor adds no OnGetGroupIndex override, so its ids are resolved by whatever the
        /// base class provides.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37133);
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37134)]
    class EquationSymbolUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37134);
        }

        /// <summary>
        /// Ids are compared with ==, an ordinal, case-sensitive match, and a null id matches
        /// nothing and falls through to -1. The order of the branches sets the positions:
        /// IDC_Arrows gives 4 and IDC_Geometry gives 7.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_BasicMath")              return 0;
            else if (id == "IDC_GreekLetters")      return 1;
            else if (id == "IDC_LetterLikeSymbols") return 2;
            else if (id == "IDC_Operator")          return 3;
            else if (id == "IDC_Arrows")            return 4;
            else if (id == "IDC_NagatedRelations")  return 5;
            else if (id == "IDC_Script")            return 6;
            else if (id == "IDC_Geometry")          return 7;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37135)]
    class EquationFractionUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37135);
        }

        /// <summary>
        /// Only two groups, so the valid results are 0 and 1 and every other id yields -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Fraction")               return 0;
            else if (id == "IDC_CommonFraction")    return 1;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37136)]
    class EquationScriptUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37136);
        }

        /// <summary>
        /// Two groups: the plain list is 0 and the common list is 1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_SubAndSuperscripts")         return 0;
            else if (id == "IDC_CommonSubAndSuperscripts")   return 1;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37137)]
    class EquationRadicalUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37137);
        }

        /// <summary>
        /// Two groups, with IDC_QuadraticFormula at 1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Radical")                return 0;
            else if (id == "IDC_QuadraticFormula")  return 1;
            else
                return -1;
        }
    }
    
    [HwordActorType(HwordActorType.Frame, HwordCommand = 37138)]
    class EquationIntegralUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37138);
        }

        /// <summary>
        /// Three groups, so IDC_Differential, the last one, gives 2.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Integral")                   return 0;
            else if (id == "IDC_ContourIntegral")       return 1;
            else if (id == "IDC_Differential")          return 2;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37139)]
    class EquationLargeOperatorUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37139);
        }

        /// <summary>
        /// Five groups, numbered 0 to 4 in branch order, with IDC_CommonLargeOperators last at 4.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Summation")                  return 0;
            else if (id == "IDC_ProductsAndCoProducts") return 1;
            else if (id == "IDC_UnionsAndIntersections")return 2;
            else if (id == "IDC_OtherLargeOperators")   return 3;
            else if (id == "IDC_CommonLargeOperators")  return 4;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37140)]
    class EquationParenthesisUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37140);
        }

        /// <summary>
        /// Five groups, with IDC_CasesAndStacks at 3 and IDC_CommonBrackets at 4.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Bracket")                    return 0;
            else if (id == "IDC_BracketsWithSeparators")return 1;
            else if (id == "IDC_SingleBracket")         return 2;
            else if (id == "IDC_CasesAndStacks")        return 3;
            else if (id == "IDC_CommonBrackets")        return 4;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37141)]
    class EquationFunctionUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37141);
        }

        /// <summary>
        /// IDC_CommonFunc is position 4 here but position 1 in EquationLimitAndLogActor, because
        /// each actor keeps its own mapping.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_TrigFunc")                   return 0;
            else if (id == "IDC_InverseFunc")           return 1;
            else if (id == "IDC_HyperbolicFunc")        return 2;
            else if (id == "IDC_InverseHyperbolicFunc") return 3;
            else if (id == "IDC_CommonFunc")            return 4;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37142)]
    class EquationAccentUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37142);
        }

        /// <summary>
        /// IDC_BoxedFormulas is position 1 here and position 0 in EquationOperatorUIActor.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Accent")                     return 0;
            else if (id == "IDC_BoxedFormulas")         return 1;
            else if (id == "IDC_OverAndUnderbars")      return 2;
            else if (id == "IDC_CommonAccentObject")    return 3;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37143)]
    class EquationLimitAndLogActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37143);
        }

        /// <summary>
        /// Two groups. The shared IDC_CommonFunc id gives 1 in this actor.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Function")                   return 0;
            else if (id == "IDC_CommonFunc")            return 1;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37144)]
    class EquationOperatorUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37144);
        }

        protected override int OnGetGroupIndex(string id)
        {
            // IDC_BoxedFormulas comes first here, so it gives 0, and the two operator structure
            // lists follow at 1 and 2.
            if (id == "IDC_BoxedFormulas")              return 0;
            else if (id == "IDC_OperatorStructures")    return 1;
            else if (id == "IDC_CommonOperatorStructures")   return 2;
            else
                return -1;
        }
    }

    [HwordActorType(HwordActorType.Frame, HwordCommand = 37145)]
    class EquationMatrixUIActor : EquationEditorActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return OnRunGroupItem(args, 37145);
        }

        /// <summary>
        /// Five matrix groups, 0 to 4. An id that is not listed, including one from another
        /// equation actor, gives -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_EmptyMatrices")              return 0;
            else if (id == "IDC_Dots")                  return 1;
            else if (id == "IDC_IdentityMatrices")      return 2;
            else if (id == "IDC_MatricesWidthBrackets") return 3;
            else if (id == "IDC_SparseMatrices")        return 4;
            else
                return -1;
        }
    }
}
