/*
 * Rebuilds the recent symbol list on each update. It disposes the previous items, loads the recent
 * symbols for the app and keeps at most maxCount of them. It then wraps them in new SymbolItems
 * and selects the first one.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using HwordAppModule;
using System.Collections.Generic;


namespace Hword.Updater.Insert
{
    class InsertRecentSymbolListUpdater : HwordUpdater
    {
        private readonly int maxCount = 30;

        protected override void OnUpdate(Widget widget, int flag)
        {
            Symbol symbol = widget as Symbol;
            if (symbol == null)
                return;

            if (symbol.Items != null)
            {
                symbol.Items.Dispose();
                symbol.Items = null;
            }
            List<string> strList = HwordApp.RecentManager.GetRecentSymbols(HwordApp.PathManager.AppName);
            // A null result becomes an empty list, which gives an empty symbol set with no
            // selection.
            if(strList == null)
                strList = new List<string>();
            
            // Keeps the first 30 entries. For example, 45 symbols call RemoveRange(30, 15), which
            // drops entries 30 to 44.
            if (maxCount < strList.Count)
            {
                strList.RemoveRange(maxCount, strList.Count - maxCount);
            }

            SymbolItems items = new SymbolItems(HwordApp.ControlEngine, SymbolItems.ConvertToSymbolItems(strList), "");
            symbol.Items = items;
            symbol.Items = items;
            if (symbol.Items.Count != 0)
                symbol.SelectedIndex = 0;
        }
    }
}
