/*
 * Registers a title-button actor under the INSERT_AUTOSUM command. Its Run only asks the frame
 * site's DRM check whether the command may execute, passing no frame window. It returns true when
 * the check passes and false otherwise, so the button does nothing beyond that permission test.
 */
using System;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Actor.Table
{
    /// <summary>
    /// 公式-区块 表标题按钮的处理Actor
    /// 按钮
    /// </summary>
    [HwordActorType(HwordActorType.Frame, HwordCommand = HwordDefine.ActionID.INSERT_AUTOSUM)]
    internal class FormulaBlockTitleButtonActor : IActor, IDisposable
    {
        public bool Run(RunEventArgs args)
        {
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, (FrameWindow)null))
            {
                return false;
            }
            return true;
        }

        public void Dispose()
        {
        }        
    }
}
