/*
 * Runs the word processor's dialog actors against hand-built engine sets. Their types are loaded
 * by name from the Hword assembly through reflection, which reaches nested and non-public types.
 * Create builds an instance through any constructor, and Invoke calls an instance method whatever
 * its access. Each test fills an engine set by item id, runs a conversion or update, and checks
 * which ids and values come out.
 */
using System;
using System.Reflection;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace ParameterSet.Tests
{
    /// <summary>
    /// The word processor's dialog actors carry values between the engine's set and the dialog's
    /// through the parameter set; these run the actors as the program builds them.
    /// </summary>
    public class DialogActorSetTests
    {
        /// <summary>
        /// Every type name passed to Create must live in the same assembly as HwordApp.
        /// </summary>
        private static readonly Assembly Hword = typeof(Hword.HwordApp).Assembly;

        private static object Create(string typeName, params object[] args)
        {
            // Passing true makes a missing or misspelled name throw instead of returning null; the
            // "+" in names selects a nested type.
            Type type = Hword.GetType(typeName, true);
            // The args must match one constructor's parameters, such as (0, 700) below; NonPublic
            // lets it be non-public.
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        private static void Invoke(object target, string method, params object[] args)
        {
            // GetMethod looks up by name alone, so an overloaded method throws
            // AmbiguousMatchException and a missing one leaves null.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        [Fact]
        public void Horizontal_line_values_and_line_style_reach_the_dialog_and_come_back()
        {
            // The 700 here matches the engine set's id and the id ToEngineSet gives back.
            var converter = (IParameterSetConverter)Create("Hword.Actor.Format.HorizontalLineDlgActor+HorizontalLineDlgParameterSetConvert", 0, 700);

            var engineSet = new TalretecParameterSet(700);
            engineSet.SetInt(512, 2, 1);
            engineSet.SetInt(515, 2, 40);
            var lineStyle = new TalretecParameterSet(516);
            lineStyle.SetUInt(1, 8, 0xFF0000u);
            lineStyle.SetString(2, "dash");
            engineSet.SetItemSet(516, lineStyle);
            // Disposing the caller's handle right after storing checks that the engine set keeps
            // its own copy of the values.
            lineStyle.Dispose();

            TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet);
            // Per these asserts, engine item 512 becomes dialog item 1, and 515 becomes 4.
            Assert.Equal(1, dlgSet.GetInt(1));
            Assert.Equal(40, dlgSet.GetInt(4));
            // Engine item 513 is absent, so the dialog gets no line kind.
            Assert.False(dlgSet.ItemExist(2));
            // The converter disposes its handle on the line style right after storing it; the
            // dialog set keeps the values.
            TalretecParameterSet dlgLineStyle = dlgSet.GetItemSet(5);
            Assert.Equal(0xFF0000, dlgLineStyle.GetUInt(1));
            Assert.Equal("dash", dlgLineStyle.GetString(2));

            // The conversion back restores set id 700 along with the values.
            TalretecParameterSet back = converter.ToEngineSet(dlgSet);
            Assert.Equal(700, back.GetSetID());
            Assert.Equal(40, back.GetInt(515));
            Assert.Equal("dash", back.GetItemSet(516).GetString(2));
            // Converting back leaves the dialog set's line style still readable.
            Assert.Equal("dash", dlgSet.GetItemSet(5).GetString(2));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void Horizontal_line_size_ratio_flag_comes_back_unchanged(int sizeRatio)
        {
            var converter = (IParameterSetConverter)Create("Hword.Actor.Format.HorizontalLineDlgActor+HorizontalLineDlgParameterSetConvert", 0, 700);
            var engineSet = new TalretecParameterSet(700);
            engineSet.SetInt(513, 2, sizeRatio);
            // An empty line-style set is supplied, so only item 513 is under test.
            engineSet.SetItemSet(516, new TalretecParameterSet(516));

            // Both 0 and 1 must survive the round trip from engine to dialog and back.
            Assert.Equal(sizeRatio, converter.ToEngineSet(converter.ToDlgSet(engineSet)).GetInt(513));
        }

        [Fact]
        public void Text_direction_apply_to_index_is_looked_up_in_the_engine_array()
        {
            object actor = Create("Hword.Actor.Page.TextDirectionDlgActor");

            var engineSet = new TalretecParameterSet(0);
            engineSet.SetInt(513, 4, 1);
            var applyTo = new TalretecParameterArray(2);
            applyTo.SetInt(0, 4, 6);
            applyTo.SetInt(1, 4, 3);
            // Item 515 holds [6, 3], and item 513 holds the dialog's index 1 into it.
            engineSet.SetItemArray(515, applyTo);
            applyTo.Dispose();

            Invoke(actor, "OnUpdateEngineSet", engineSet);
            // Index 1 selects 3, which replaces the index in item 513.
            Assert.Equal(3, engineSet.GetInt(513));

            // Without the array the dialog's index stays as it is.
            var withoutArray = new TalretecParameterSet(0);
            withoutArray.SetInt(513, 4, 1);
            Invoke(actor, "OnUpdateEngineSet", withoutArray);
            Assert.Equal(1, withoutArray.GetInt(513));
        }
    }
}
