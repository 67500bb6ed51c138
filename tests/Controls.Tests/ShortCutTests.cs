/*
 * Builds a small shortcut map in default mode, with a one-key Ctrl+S save and a two-key Ctrl+K
 * then C chord. The tests check lookup, duplicate handling, removal, display text and behaviour
 * after dispose. Find takes the modifiers, a first key and a second key, where Key.None means a
 * one-key shortcut. Each test starts from a fresh map, so no test sees another's changes.
 */
using System.Windows.Input;
using Talretec.Controls;
using Xunit;

namespace Controls.Tests
{
    /// <summary>
    /// Shortcut registration and lookup (ShortCut, ShortCutMap).
    /// </summary>
    public class ShortCutTests
    {
        /// <summary>
        /// One single-key entry and one chord whose second key is C.
        /// </summary>
        private static ShortCutMap NewMap()
        {
            ShortCutMap map = new ShortCutMap(ShortCutMode.Default);
            map.Add(new ShortCut(ShortCutMode.Default, "FileSave", ModifierKeys.Control, Key.S));
            map.Add(new ShortCut(ShortCutMode.Default, "CommentInsert", ModifierKeys.Control, Key.K, Key.C));
            return map;
        }

        [Fact]
        public void Find_returns_the_registered_command()
        {
            ShortCutMap map = NewMap();

            // Key.None as the second key selects the single-key entry.
            var found = map.Find(ModifierKeys.Control, Key.S, Key.None);

            Assert.Single(found);
            Assert.Equal("FileSave", found[0].CommandName);
        }

        [Fact]
        public void Find_of_unregistered_keys_is_empty()
        {
            ShortCutMap map = NewMap();

            Assert.Empty(map.Find(ModifierKeys.Alt, Key.S, Key.None));
            // Ctrl+K alone finds nothing, because it is registered only as the first key of a
            // chord.
            Assert.Empty(map.Find(ModifierKeys.Control, Key.K, Key.None));
        }

        [Fact]
        public void A_first_key_of_a_two_key_shortcut_waits_for_the_second()
        {
            ShortCutMap map = NewMap();

            // True for Ctrl+K, so a caller knows to wait for a second key; Ctrl+S has no chord and
            // gives false.
            Assert.True(map.IsExistsDualShortCut(ModifierKeys.Control, Key.K));
            Assert.False(map.IsExistsDualShortCut(ModifierKeys.Control, Key.S));
            Assert.Equal("CommentInsert", map.Find(ModifierKeys.Control, Key.K, Key.C)[0].CommandName);
        }

        [Fact]
        public void Add_skips_an_exact_duplicate_but_keeps_another_command_on_the_same_keys()
        {
            ShortCutMap map = NewMap();

            // Same command and same keys: no second entry is added.
            map.Add(new ShortCut(ShortCutMode.Default, "FileSave", ModifierKeys.Control, Key.S));
            Assert.Single(map.Find(ModifierKeys.Control, Key.S, Key.None));

            // A different command on the same keys is kept, so Find returns two entries.
            map.Add(new ShortCut(ShortCutMode.Default, "FileSaveAs", ModifierKeys.Control, Key.S));
            Assert.Equal(2, map.Find(ModifierKeys.Control, Key.S, Key.None).Count);
        }

        [Fact]
        public void Remove_drops_every_entry_on_those_keys()
        {
            ShortCutMap map = NewMap();

            // Removal matches the modifiers and both keys, so the Ctrl+K,C chord stays.
            map.Remove(ModifierKeys.Control, Key.S, Key.None);

            Assert.False(map.Exists(ModifierKeys.Control, Key.S, Key.None));
            Assert.True(map.Exists(ModifierKeys.Control, Key.K, Key.C));
        }

        [Fact]
        public void Shortcut_text_of_a_command()
        {
            ShortCutMap map = NewMap();
            // A second binding for FileSave, using two modifiers.
            map.Add(new ShortCut(ShortCutMode.Default, "FileSave", ModifierKeys.Control | ModifierKeys.Shift, Key.F12));

            // The singular form gives only the first binding. The plural lists all bindings in the
            // order they were added. Modifiers are joined by "+" with Ctrl before Shift, and a
            // chord's second key follows a comma.
            Assert.Equal("Ctrl+S", map.GetShortCutString("FileSave"));
            Assert.Equal(new[] { "Ctrl+S", "Ctrl+Shift+F12" }, map.GetShortcutStrings("FileSave"));
            Assert.Equal("Ctrl+K,C", map.GetShortCutString("CommentInsert"));
        }

        [Fact]
        public void Shortcut_text_of_an_unbound_command_is_null()
        {
            ShortCutMap map = NewMap();

            // An unbound command gives null from the singular form but an empty list from the
            // plural.
            Assert.Null(map.GetShortCutString("Unknown"));
            Assert.Empty(map.GetShortcutStrings("Unknown"));
        }

        [Fact]
        public void A_disposed_map_ignores_removal()
        {
            ShortCutMap map = NewMap();
            // After Dispose the Items list is null, and Remove returns without throwing.
            map.Dispose();

            map.Remove(ModifierKeys.Control, Key.S, Key.None);

            Assert.Null(map.Items);
        }
    }
}
