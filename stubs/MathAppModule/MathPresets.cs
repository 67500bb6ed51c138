// Stand-in for the equation engine's preset galleries (MathAppModule): the equation scripts each gallery group offers.
using System.Collections.Generic;

namespace MathAppModule
{
    /// <summary>
    /// Gallery → group → item scripts. A gallery is named by its command's action id
    /// (the editor's HNCAID_MATH_INSERT_EQUATION_*_UI); groups follow the order of the gallery's
    /// lists in the editor's updaters and actors.
    /// </summary>
    internal static class MathPresets
    {
        private static readonly Dictionary<int, string[][]> Galleries = new Dictionary<int, string[][]>
        {
            // Default: whole formulas.
            { 0xD650, new[] {
                new[] { "A = pi r ^2", "a ^2 + b ^2 = c ^2", "x = {-b +- sqrt {b ^2 - 4ac}} over {2a}",
                        "(x + a) ^n = sum _{k=0} ^{n} {(n choose k) x ^k a ^{n-k}}", "e ^x = 1 + x over 1! + x ^2 over 2! + cdots",
                        "(1 + x) ^n = 1 + nx over 1! + {n(n-1) x ^2} over 2! + cdots", "e ^{i pi} + 1 = 0",
                        "f(x) = a _{0} + sum _{n=1} ^{inf} {(a _{n} cos {n pi x} over L + b _{n} sin {n pi x} over L)}",
                        "sin alpha +- sin beta = 2 sin {1 over 2} (alpha +- beta) cos {1 over 2} (alpha -+ beta)" } } },
            // Symbol: basic math, Greek letters, letter-like symbols, operators, arrows,
            // negated relations, scripts, geometry.
            { 0xD651, new[] {
                new[] { "+-", "-+", "times", "div", "=", "!=", "<=", ">=", "inf", "sqrt" },
                new[] { "alpha", "beta", "gamma", "delta", "epsilon", "theta", "lambda", "mu", "pi", "sigma", "phi", "omega" },
                new[] { "forall", "exist", "partial", "nabla", "hbar", "Re", "Im", "aleph" },
                new[] { "cdot", "circ", "oplus", "otimes", "cup", "cap", "subset", "supset", "in", "notin" },
                new[] { "->", "<-", "<->", "=>", "<=>", "uparrow", "downarrow" },
                new[] { "!=", "notin", "nsubset", "nsupset", "!==" },
                new[] { "rm A", "it A", "bold A" },
                new[] { "angle", "triangle", "perp", "prime", "deg" } } },
            // Fraction: fractions, common fractions.
            { 0xD652, new[] {
                new[] { "{a} over {b}", "a/b", "{a} atop {b}" },
                new[] { "{dy} over {dx}", "{pi} over {2}", "{partial y} over {partial x}" } } },
            // Script: sub- and superscripts, common ones.
            { 0xD653, new[] {
                new[] { "x ^{n}", "x _{n}", "x _{n} ^{m}", "LSUP {n} x" },
                new[] { "e ^{-i omega t}", "x ^{2}", "x _{i} ^{2}" } } },
            // Radical: radicals, the quadratic formula.
            { 0xD654, new[] {
                new[] { "sqrt {x}", "root {n} of {x}", "sqrt {a ^2 + b ^2}" },
                new[] { "x = {-b +- sqrt {b ^2 - 4ac}} over {2a}" } } },
            // Integral: integrals, contour integrals, differentials.
            { 0xD655, new[] {
                new[] { "int {f(x)} dx", "int _{a} ^{b} {f(x)} dx", "dint {f} dx dy", "tint {f} dx dy dz" },
                new[] { "oint {f} ds", "oint _{C} {F cdot dr}" },
                new[] { "dx", "dy", "d theta" } } },
            // Large operator: summations, products, unions and intersections, others, common ones.
            { 0xD656, new[] {
                new[] { "sum {a _{i}}", "sum _{i=1} ^{n} {a _{i}}" },
                new[] { "prod {a _{i}}", "prod _{i=1} ^{n} {a _{i}}", "coprod _{i=1} ^{n} {a _{i}}" },
                new[] { "union _{i=1} ^{n} {A _{i}}", "inter _{i=1} ^{n} {A _{i}}" },
                new[] { "bigvee _{i} {a _{i}}", "bigwedge _{i} {a _{i}}" },
                new[] { "sum _{k=0} ^{n} {(n choose k)}", "prod _{k=1} ^{n} {A _{k}}" } } },
            // Parenthesis: brackets, brackets with separators, single brackets, cases and stacks,
            // common ones.
            { 0xD657, new[] {
                new[] { "left ( x right )", "left [ x right ]", "left { x right }", "left | x right |" },
                new[] { "left ( x | y right )", "left langle x | y right rangle" },
                new[] { "left ( x right .", "left . x right )", "left { x right ." },
                new[] { "cases {a & x > 0 # b & x <= 0}", "pile {a # b}" },
                new[] { "(n choose k)", "f(x) = cases {-x & x < 0 # x & x >= 0}" } } },
            // Function: trigonometric, inverse, hyperbolic, inverse hyperbolic, common ones.
            { 0xD658, new[] {
                new[] { "sin", "cos", "tan", "csc", "sec", "cot" },
                new[] { "sin ^{-1}", "cos ^{-1}", "tan ^{-1}" },
                new[] { "sinh", "cosh", "tanh" },
                new[] { "sinh ^{-1}", "cosh ^{-1}", "tanh ^{-1}" },
                new[] { "sin theta", "cos 2x = cos ^2 x - sin ^2 x", "tan theta = {sin theta} over {cos theta}" } } },
            // Accent: accents, boxed formulas, over- and underbars, common accented objects.
            { 0xD659, new[] {
                new[] { "dot a", "ddot a", "hat a", "check a", "tilde a", "vec a", "bar a" },
                new[] { "box {a ^2 = b ^2 + c ^2}" },
                new[] { "overline {a}", "under {a}" },
                new[] { "vec {AB}", "bar {x}", "hat {theta}" } } },
            // Limit and log: functions, common ones.
            { 0xD65A, new[] {
                new[] { "log _{b} {x}", "log {x}", "ln {x}", "lim _{n -> inf} {a _{n}}", "min _{x} {f}", "max _{x} {f}" },
                new[] { "lim _{n -> inf} {(1 + 1 over n) ^n}", "lim _{x -> 0} {{sin x} over {x}}" } } },
            // Operator: boxed formulas, operator structures, common ones.
            { 0xD65B, new[] {
                new[] { "box {x}" },
                new[] { "buildrel {def} over {=}", "{->} from {a}", "overbrace {a + b} ^{n}" },
                new[] { "buildrel {Delta} over {=}", "a buildrel {def} over {=} b" } } },
            // Matrix: empty matrices, dots, identity matrices, matrices with brackets, sparse
            // matrices.
            { 0xD65C, new[] {
                new[] { "matrix {a & b}", "matrix {a # b}", "matrix {a & b # c & d}", "matrix {a & b & c # d & e & f # g & h & i}" },
                new[] { "cdots", "ldots", "vdots", "ddots" },
                new[] { "matrix {1 & 0 # 0 & 1}", "matrix {1 & 0 & 0 # 0 & 1 & 0 # 0 & 0 & 1}" },
                new[] { "pmatrix {a & b # c & d}", "bmatrix {a & b # c & d}", "dmatrix {a & b # c & d}" },
                new[] { "matrix {a _{1} & 0 & cdots & 0 # 0 & a _{2} & cdots & 0 # vdots & vdots & ddots & vdots # 0 & 0 & cdots & a _{n}}" } } },
        };

        /// <summary>
        /// Number of items in a gallery's group; -1 for a gallery or group the engine has no
        /// presets for.
        /// </summary>
        public static int Count(int galleryId, int groupIndex)
        {
            string[] group = Group(galleryId, groupIndex);
            return group == null ? -1 : group.Length;
        }

        /// <summary>
        /// The script of one preset, or null when there is no such item.
        /// </summary>
        public static string Get(int galleryId, int groupIndex, int itemIndex)
        {
            string[] group = Group(galleryId, groupIndex);
            if (group == null || itemIndex < 0 || itemIndex >= group.Length)
            {
                return null;
            }
            return group[itemIndex];
        }

        private static string[] Group(int galleryId, int groupIndex)
        {
            string[][] groups;
            if (!Galleries.TryGetValue(galleryId, out groups) || groupIndex < 0 || groupIndex >= groups.Length)
            {
                return null;
            }
            return groups[groupIndex];
        }
    }
}
