/*
 * Each class inserts one kind of content control by writing an integer into item 512 of the
 * incoming set before the base HwordActor executes it. The classes differ only in that value,
 * which runs from 2 to 10 in declaration order, so the base execution receives a set already
 * marked with the requested kind. The caller's set is changed in place, so it still holds the
 * value after the call.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Actor
{
    class InsertRichTextContentControlActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            // Item 512 must be written before base.OnExecute, because the base executes this same
            // set; reversing the two lines would run with whatever value the set held before.
            set.SetInt(512, 4, 2);
            return base.OnExecute(set);
        }
    }

    class InsertPlainTextContentControlActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            set.SetInt(512, 4, 3);
            return base.OnExecute(set);
        }
    }

    class InsertPictureContentControlActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            set.SetInt(512, 4, 4);
            return base.OnExecute(set);
        }
    }

    class InsertBuildingBlockContentControlActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            set.SetInt(512, 4, 5);
            return base.OnExecute(set);
        }
    }

    class InsertCheckBoxContentControlActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            set.SetInt(512, 4, 6);
            return base.OnExecute(set);
        }
    }

    class InsertComboBoxContentControlActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            set.SetInt(512, 4, 7);
            return base.OnExecute(set);
        }
    }

    class InsertDropDownListContentControlActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            set.SetInt(512, 4, 8);
            return base.OnExecute(set);
        }
    }

    class InsertDatePickerContentControlActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            set.SetInt(512, 4, 9);
            return base.OnExecute(set);
        }
    }

    class InsertRepeatingSectionContentControlActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            // Last value of the series; the classes above use 2 through 9.
            set.SetInt(512, 4, 10);
            return base.OnExecute(set);
        }
    }

}
