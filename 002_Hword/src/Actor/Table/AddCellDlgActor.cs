/*
 * Supplies the converter used by the add-cell dialog actor. It registers one mapping between
 * dialog item 0 and engine item 512, both with type code 4. The mapping is flagged for both the
 * ToDlg and the ToEngine direction, so the value is carried into the dialog and back out again.
 */
using System.Windows;
using HwordAppModule;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Dlg;

namespace Hword.Actor.Table
{
	/// <summary>
	/// 插入对话框的Dlg
	/// 
	/// 所有的Dlg都会有一个Actor.
	/// 此Actor用于处理Dlg的行为
	/// 在实例化Dlg时,会自动同时初始化此Actor
	/// Dlg接收到事件时,会将事件传递给此Actor处理
	/// 因此,如果Dlg中的按钮在单击时,不是调用此类中相应的函数的话需要相关注掉.
	/// </summary>
	[HwordActorType(HwordActorType.Dlg)]
	internal class AddCellDlgActor : HwordDlgActor
	{
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            var converter =
                new Talretec.Office.Dlg.ParameterSetConverter(0, this.SetId);
            // Without this single mapping, the dialog's only value would not travel to or from the
            // engine.
            converter.Add(0, 4,
                512, 4,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
            return converter;
        }
	}
}
