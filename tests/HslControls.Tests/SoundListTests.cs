/*
 * Checks HslSoundList over two sources: an engine user-sound list passed by pointer, which may be
 * null, and the built-in sound vector it takes from the module's sound resource.
 */
using HslAppModule;
using Xunit;

namespace HslControls.Tests
{
    public unsafe class SoundListTests
    {
        [Fact]
        public void UserSoundsAreCountedFromTheEngineListAndMinusOneWithoutIt()
        {
            CHslUserSoundList native = new CHslUserSoundList { Count = 2 };
            using (var list = new HslSoundList(&native))
            {
                Assert.Equal(2, list.GetUserSoundCount());
                list.SetChangedUserSoundList(true);
                Assert.True(list.IsChangedUserSoundList());
                Assert.Equal(1, native.IsChanged);
            }

            using (var none = new HslSoundList(null))
            {
                // Without an engine list, the count is -1 and the changed flag cannot be set.
                Assert.Equal(-1, none.GetUserSoundCount());
                none.SetChangedUserSoundList(true);
                Assert.False(none.IsChangedUserSoundList());
            }
        }

        [Fact]
        public void BuiltInSoundCountIsTheVectorLengthInFourByteEntries()
        {
            CHslSoundResource* resource = Module1.dth(Module1.dti());
            resource->Sounds.Begin = 0x100;
            resource->Sounds.End = 0x10C;
            using (var list = new HslSoundList(null))
            {
                // The vector spans 0x10C - 0x100 = 12 bytes, which is three four-byte entries.
                Assert.Equal(3, list.GetSoundListCount());
            }
            // Begin is set equal to End again so that the shared resource reports no built-in
            // sounds afterwards.
            resource->Sounds.End = resource->Sounds.Begin;
        }
    }
}
