/*
 * Opens a hyperlink through the base action and asks the user how to continue when that first
 * attempt fails. A Yes answer reruns the base action with engine property 116 set to 0, then
 * restores that property's old value. No runs the DocSecurityDlg actor, and Cancel does nothing
 * further. Every branch returns the first attempt's result. The equation list actor sends its
 * selection through OnRunGroupItem with a fixed control id.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;
using HwordAppModule;
using System.Text;
using System.Windows;

namespace Hword.Actor
{
    class HyperLinkOpenActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
            bool result = base.OnExecute(set);
            // IDOK stands for "no dialog shown", so a successful first run matches none of the
            // branches below.
            int iDlgReturn = DlgReturn.IDOK;
            //超链接打开执行命令后是否弹出“文档中启用的安全设置限制打开此应用文件,建议从Web启用此文件。转至“文档安全性设置”，启用内容”警示
            if (!result)
            {
                // With the DisableOnlineService option, a failed open returns false without
                // prompting.
                if (HwordApp.Framework.IsOption("DisableOnlineService"))
                {
                    return false;
                }
                //弹出对话框
                string message = HwordApp.StringManager.GetString("IDS_OLESecurityMsg", false);
                iDlgReturn = HwordApp.Framework.ShowMessageBox(message, null, Talretec.Controls.Framework.MB_YESNOCANCEL | Talretec.Controls.Framework.MB_ICONWARNING);

            }
            if (iDlgReturn == DlgReturn.IDYES)
            {
                //根据当前打开设置选项打开链接
                //打开执行，对应超链接打开方式
                int nCheckLinkEnable = 0;
                // The current value is read first so it can be written back after the retry.
                HwordApp.Instance.EngineSiteProxy.GetProperty(116u, ref nCheckLinkEnable);
                HwordApp.Instance.EngineSiteProxy.SetProperty(116u, 0);
                // The retry's own result is not used; the first run's result is returned.
                base.OnExecute(set);
                HwordApp.Instance.EngineSiteProxy.SetProperty(116u, nCheckLinkEnable);
                return result;
            }
            else if (iDlgReturn == DlgReturn.IDCANCEL)
            {
                return result;
            }
            else if (iDlgReturn == DlgReturn.IDNO)
            {
                //转至“文档安全性设置”，启用内容”；
                //执行“工具"菜单中的文档安全设置命令
                HwordApp.ControlEngine.ActorManager.Run("DocSecurityDlg");
                return result;
            }
            return result;
        }
    }

    class InsertEquationListActor : HwordSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Routes the selection to OnRunGroupItem with control id 54328 instead of the
            // parameter-set path of the base OnRun.
            return OnRunGroupItem(args, 54328);
        }

    }
}
