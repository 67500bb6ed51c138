/*
 * Builds the converter between the private-information dialog's parameter set and the engine's. It
 * lists fifteen item pairs, each copied in both directions. Thirteen are type 1 items, with dialog
 * ids 0–7, 9, 10 and 13–15 mapped onto engine ids between 513 and 531. Dialog 11 pairs with engine
 * 525 as type 3, and dialog 8 pairs with engine 518 as type 6. Dialog id 12 has no mapping, so any
 * value it holds is not carried across.
 */
using System.Windows;

namespace Hword.Actor.Tool
{
	/// <summary>
	/// 专有信息的Dlg处理Actor
	/// 
	/// 所有的Dlg都会有一个Actor.
	/// 此Actor用于处理Dlg的行为
	/// 在实例化Dlg时,会自动同时初始化此Actor
	/// Dlg接收到事件时,会将事件传递给此Actor处理
	/// 因此,如果Dlg中的按钮在单击时,不是调用此类中相应的函数的话需要相关注掉.
	/// 
	/// </summary>
	[HwordActorType(HwordActorType.Dlg)]
	internal partial class ReplacePrivateInfoDlgActor : HwordDlgActor
	{
		#region HwordDlgActor成员

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
		{
			var converter = new Talretec.Office.Dlg.ParameterSetConverter(0, this.SetId);
			// Dialog and engine ids do not follow the same order: for example, dialog 2 maps to
			// engine 521 and dialog 6 maps to engine 520. Each pair must therefore be read on its
			// own, and a changed id must be changed on both sides of its own pair.
			converter.Add(11, 3, 
				525, 3, 
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(0, 1,
				513, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(1, 1,
				514, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(2, 1,
				521, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(3, 1,
				515, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(4, 1,
				516, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(5, 1,
				517, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(6, 1,
				520, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(7, 1,
				519, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			// This is the only type 6 pair; its type code matches on both sides, as in every pair.
			converter.Add(8, 6,
				518, 6,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(13, 1,
				529, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(14, 1,
				530, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(15, 1,
				531, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(10, 1,
				523, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			converter.Add(9, 1,
				522, 1,
				false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
			// Every pair uses false for the fifth argument and both directions for the sixth.
			return converter;
        }
		#endregion
	}
}
