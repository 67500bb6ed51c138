/*
 * Points the workspace base at the text-format sheet index and the IDC_Text_OutLine zone id.
 */
using Talretec.Foundation.Interface;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
	class TextOutlineOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		public TextOutlineOptionDlgActor()
		{
			TabIndex = (int)ObjectPropertySheet.kSHEET_TEXT_FORMAT;
			ZoneId = "IDC_Text_OutLine";
		}
	}
}
