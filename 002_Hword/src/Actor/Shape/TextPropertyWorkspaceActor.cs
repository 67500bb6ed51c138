/*
 * Sets the same text-format sheet index and IDC_Text_OutLine zone id as TextOutlineOptionDlgActor.
 */
using Talretec.Foundation.Interface;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
	class TextPropertyWorkspaceActor : ObjectPropertyWorkspaceBaseActor
	{
        public TextPropertyWorkspaceActor()
		{
			TabIndex = (int)ObjectPropertySheet.kSHEET_TEXT_FORMAT;
			ZoneId = "IDC_Text_OutLine";
		}
	}
}
