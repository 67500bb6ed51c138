/*
 * Tests the dialog plumbing. ParameterSetConverter copies items between a dialog parameter set and
 * an engine parameter set under per-entry id mappings and directions. Binder loads a parameter-set
 * item into a widget and writes the widget's value back on commit. Two helpers are also covered:
 * OfficeEditExtSite.IsTypingPrefix for Hangul input still being composed, and
 * ChatBotUtil.CreateDicByText for argument strings. The Fake classes implement the widget
 * interfaces with plain properties, so a test can set a value and fire the commit events itself.
 */
using System;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Office.Tests
{
    public class ParameterSetConverterTests
    {
        [Fact]
        public void EntriesCarryItemsInTheirDirectionOnly()
        {
            // The constructor takes the dialog set id first and the engine set id second, as the
            // ids read back from GetSetID confirm.
            var converter = new ParameterSetConverter(0, 700);
            // Without a direction an entry goes both ways.
            converter.Add(0, 1, 16384, 1, false);
            converter.Add(1, 8, 16385, 8, false, ParameterSetConverter.ConvertDir.ToDlg);
            converter.Add(2, ConvertType.IntValue, 16386, ConvertType.IntValue, false, ParameterSetConverter.ConvertDir.DlgToSet);

            var engineSet = new TalretecParameterSet(700);
            engineSet.SetString(16384, "find me");
            engineSet.SetUInt(16385, 8, 3u);
            engineSet.SetInt(16386, 9);

            TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet);
            Assert.Equal(0, dlgSet.GetSetID());
            Assert.Equal("find me", dlgSet.GetString(0));
            Assert.Equal(3, dlgSet.GetUInt(1));
            // Dialog-to-engine entries are not shown to the dialog.
            Assert.False(dlgSet.ItemExist(2));

            dlgSet.SetString(0, "replace");
            // Item 2 was not in the dialog set before, yet the DlgToSet entry still carries this
            // newly set value to 16386.
            dlgSet.SetInt(2, -4);
            TalretecParameterSet back = converter.ToEngineSet(dlgSet);
            Assert.Equal(700, back.GetSetID());
            Assert.Equal("replace", back.GetString(16384));
            Assert.Equal(-4, back.GetInt(16386));
            // Engine-to-dialog entries do not come back.
            Assert.False(back.ItemExist(16385));
        }

        [Fact]
        public void MissingItemsAndNullSetsGiveEmptySets()
        {
            var converter = new ParameterSetConverter(1, 2);
            converter.Add(0, 4, 10, 4, false, ParameterSetConverter.ConvertDir.BiDirection);

            // An engine set lacking item 10 yields a dialog set with no item 0, not a default
            // value.
            Assert.False(converter.ToDlgSet(new TalretecParameterSet(2)).ItemExist(0));
            // A null input still gives an empty set with the right id: 1 on the dialog side, 2 on
            // the engine side.
            Assert.Equal(1, converter.ToDlgSet(null).GetSetID());
            Assert.Equal(2, converter.ToEngineSet(null).GetSetID());
        }
    }

    public class BinderTests
    {
        /// <summary>
        /// Commit raises BindCommanding and then Commanding, and the tests read the set only after
        /// Commit, so the write-back is tied to that call.
        /// </summary>
        private class FakeWidget : ITalretecCommanding
        {
            public object BindTag { get; set; }
            public bool IsEnabled { get; set; }
            public bool IsEventLock { get; set; }
            public event EventHandler Commanding;
            public event EventHandler BindCommanding;

            public void Commit()
            {
                BindCommanding?.Invoke(this, EventArgs.Empty);
                Commanding?.Invoke(this, EventArgs.Empty);
            }
        }

        private sealed class FakeCheck : FakeWidget, ITalretecCheckable
        {
            public bool? IsChecked { get; set; }
        }

        private sealed class FakeSpin : FakeWidget, ITalretecNumberEditable
        {
            public double Value { get; set; }
            public bool IsDontCare { get; set; }
        }

        private sealed class FakeCombo : FakeWidget, ITalretecSelectEditable
        {
            public int SelectedIndex { get; set; }
            public string Id { get { return "combo"; } }
            public ITalretecDataSource GetItemsSource() { return null; }
            public void SetItemsSource(ITalretecDataSource dataSource) { }
            public ITalretecData GetItemAt(int index) { return null; }
        }

        [Fact]
        public void CheckShowsTheItemAndWritesTheUsersChoiceBack()
        {
            var set = new TalretecParameterSet();
            set.SetUInt(5, 1u);
            var check = new FakeCheck();

            // Item 5 holding 1 shows as checked.
            Binder.BindCheck(check, set, 5);
            Assert.True(check.IsChecked);

            // Unchecking and committing writes 0 back into the same item.
            check.IsChecked = false;
            check.Commit();
            Assert.Equal(0, set.GetUInt(5));
        }

        [Fact]
        public void AbsentCheckItemIsUndeterminedAndWritesTheDefault()
        {
            var set = new TalretecParameterSet();
            var check = new FakeCheck();

            Binder.BindCheck(check, set, 7);
            // With no item 7 the check is left indeterminate (null), and committing it still
            // writes 0.
            Assert.Null(check.IsChecked);

            check.Commit();
            Assert.Equal(0, set.GetUInt(7));
        }

        [Fact]
        public void NumberEditKeepsFractionsForFloatItemsAndRoundsIntegers()
        {
            var set = new TalretecParameterSet();
            set.SetFloat(1, 12.5f);
            var spin = new FakeSpin();
            var count = new FakeSpin();

            // Item 1 is a float and is bound with a float default. Item 2 is absent, is bound with
            // an int default, and is later written as an int.
            Binder.BindNumberEdit(spin, set, 1, 10.0f);
            Binder.BindNumberEdit(count, set, 2, 4);
            Assert.Equal(12.5, spin.Value);
            // An absent item shows as "don't care" and is left alone until the user gives a value.
            Assert.True(count.IsDontCare);
            // Committing while still in the don't-care state writes nothing.
            count.Commit();
            Assert.False(set.ItemExist(2));

            spin.Value = 3.25;
            spin.Commit();
            count.IsDontCare = false;
            // 2.6 is rounded to 3, not truncated to 2, when written to the int item.
            count.Value = 2.6;
            count.Commit();
            Assert.Equal(3.25f, set.GetFloat(1));
            Assert.Equal(3, set.GetInt(2));
        }

        [Fact]
        public void BindingWithoutWidgetOrSetDoesNothing()
        {
            var set = new TalretecParameterSet();
            var check = new FakeCheck { IsChecked = true };

            Binder.BindCheck(null, set, 1);
            Binder.BindCheck(check, null, 1);
            // With a null widget or a null set no binding is made, so BindTag stays null and
            // Commit writes nothing into the set.
            Assert.Null(check.BindTag);
            check.Commit();
            Assert.False(set.ItemExist(1));
        }

        [Fact]
        public void SelectWritesTheSelectedIndexWithTheGivenType()
        {
            var set = new TalretecParameterSet();
            set.SetInt(3, 2);
            var combo = new FakeCombo();

            // Type 8 passed here is the type the index is stored with, as GetItemType shows after
            // commit. The starting index 2 is read from an Int item.
            Binder.BindSelect(combo, set, 3, 8);
            Assert.Equal(2, combo.SelectedIndex);

            combo.SelectedIndex = 4;
            combo.Commit();
            Assert.Equal(4, set.GetUInt(3));
            Assert.Equal(8, set.GetItemType(3));
        }
    }
}

namespace Office.Tests
{
    using Talretec.Office.Dlg;
    using Xunit;

    public class EditExtSiteTests
    {
        /// <summary>
        /// IsTypingPrefix is called on a site constructed with null.
        /// </summary>
        private readonly OfficeEditExtSite site = new OfficeEditExtSite(null);

        [Fact]
        public void SyllablesStillBeingComposedArePrefixes()
        {
            // A typed string counts as a prefix if its last character can still grow into the
            // target's character at that place. That can be the full syllable, its initial
            // consonant with vowel, or the initial consonant jamo alone.
            Assert.True(site.IsTypingPrefix("한글", "한"));
            Assert.True(site.IsTypingPrefix("한글", "하"));
            Assert.True(site.IsTypingPrefix("한글", "ㅎ"));
            // A final consonant typed last may become the next syllable's initial.
            Assert.True(site.IsTypingPrefix("하나", "한"));
            // The empty string is a prefix of any text.
            Assert.True(site.IsTypingPrefix("anything", ""));
        }

        [Fact]
        public void OtherTextIsNoPrefix()
        {
            // These fail: a different vowel (호), a consonant that is not the initial (ㄱ), and 한
            // against 하다, since ㄴ is not the initial of 다. A typed string longer than the target
            // and a null target are also false.
            Assert.False(site.IsTypingPrefix("한글", "호"));
            Assert.False(site.IsTypingPrefix("한글", "ㄱ"));
            Assert.False(site.IsTypingPrefix("하다", "한"));
            Assert.False(site.IsTypingPrefix("한", "한글"));
            Assert.False(site.IsTypingPrefix(null, "a"));
        }
    }

    public class ChatBotUtilTests
    {
        [Fact]
        public void ArgumentsBecomeNameValuePairs()
        {
            // Pairs are split on both & and ;, and values are percent-decoded, so %20 becomes a
            // space. A name without = maps to an empty string, and null input gives an empty
            // dictionary.
            var args = ChatBotUtil.CreateDicByText("text=hello%20world&lang=ko;flag");
            Assert.Equal("hello world", args["text"]);
            Assert.Equal("ko", args["lang"]);
            Assert.Equal(string.Empty, args["flag"]);
            Assert.Empty(ChatBotUtil.CreateDicByText(null));
        }
    }
}
