/*
 * Checks LanneliaSectionItem. While a section holds a new item it refuses to collapse. Renaming
 * raises PropertyChanged, but the name Dispose clears raises nothing.
 */
using System.Collections.Generic;
using Lannelia.Controls.ViewModel;
using Xunit;

namespace HslControls.Tests
{
    public class SectionItemTests
    {
        [Fact]
        public void ASectionWithANewSlideStaysExpanded()
        {
            var section = new LanneliaSectionItem("{1}", "Intro", false);
            Assert.False(section.IsExpanded);

            section.IsExistNewItem = true;
            // Collapsing is ignored while IsExistNewItem is true; once the flag is cleared, the
            // same assignment takes effect.
            section.IsExpanded = false;
            Assert.True(section.IsExpanded);

            section.IsExistNewItem = false;
            section.IsExpanded = false;
            Assert.False(section.IsExpanded);
        }

        [Fact]
        public void RenamingTellsTheViewButDisposeDoesNot()
        {
            var section = new LanneliaSectionItem("{1}", "Intro", true);
            var changed = new List<string>();
            section.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            section.SectionName = "Summary";
            section.Dispose();

            Assert.Equal(new[] { "SectionName" }, changed);
            Assert.Null(section.SectionName);
        }
    }
}
