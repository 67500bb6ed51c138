using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Dlg
{
    /// <summary>
    /// Table layout > Table auto fill. TableAutoFillDlgActor hands it, in item 0, the auto-fill
    /// configuration files: the user's (entry 0) and the shared one (entry 1), each a set with the
    /// path in item 2 and the header its file starts with in item 3. Each line of a file after its
    /// header is one fill list, its entries separated by commas. The shared file's lists are group
    /// 0, the user's group 1 (the group TableUserAutoFillListActor gives the user's lists); the list
    /// picked goes back in items 4 (group) and 5 (its index). A list typed in the edit box is added
    /// to the user's file, and a user's list picked can be deleted from it.
    /// </summary>
    internal sealed class TableAutoFillDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_ConfigFiles = 0,
            IDC_Group = 4,
            IDC_Item = 5
        }

        private const int UserFile = 0, SharedFile = 1, PathItem = 2, HeaderItem = 3;

        // The list of each group, by the group's number.
        private static readonly string[] Lists = { "IDC_AutoFillList", "IDC_UserAutoFillList" };

        public TableAutoFillDlg(Engine engine) : base(engine, @"hshow_table_autofill_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            for (int group = 0; group < Lists.Length; group++)
            {
                List list = Find(Lists[group], true) as List;
                if (list != null)
                {
                    int picked = group;
                    list.Commanding += (sender, e) => Pick(picked, list.SelectedIndex);
                }
            }
            Button add = Find("IDC_AutoFillAdd", true) as Button;
            if (add != null)
            {
                add.Commanding += (sender, e) => AddUserList();
            }
            Button delete = Find("IDC_AutoFillDelete", true) as Button;
            if (delete != null)
            {
                delete.Commanding += (sender, e) => DeleteUserList();
            }
            Fill();
        }

        private TalretecParameterSet ConfigFile(int entry)
        {
            TalretecParameterArray files = Set.GetItemArray((long)ItemId.IDC_ConfigFiles);
            return files == null || entry >= files.GetCount() ? null : files.GetItemSet(entry);
        }

        /// <summary>The fill lists of a configuration file, none when it is missing.</summary>
        private List<string> ReadLists(int entry)
        {
            TalretecParameterSet file = ConfigFile(entry);
            string path = file == null ? null : file.GetString(PathItem);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return new List<string>();
            }
            return File.ReadAllLines(path).Where(line => line.Trim().Length > 0 && !line.StartsWith(";")).ToList();
        }

        private void WriteUserLists(List<string> lists)
        {
            TalretecParameterSet file = ConfigFile(UserFile);
            string path = file == null ? null : file.GetString(PathItem);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, new[] { file.GetString(HeaderItem) }.Concat(lists));
        }

        private void Fill()
        {
            List<string>[] groups = { ReadLists(SharedFile), ReadLists(UserFile) };
            for (int group = 0; group < Lists.Length; group++)
            {
                List list = Find(Lists[group], true) as List;
                if (list == null)
                {
                    continue;
                }
                list.Clear();
                foreach (string fill in groups[group])
                {
                    list.Add(new Data(fill));
                }
                bool picked = Set.ItemExist((long)ItemId.IDC_Group) && Set.GetUInt((long)ItemId.IDC_Group) == group;
                list.SelectedIndex = picked && Set.GetUInt((long)ItemId.IDC_Item) < list.Count ? Set.GetUInt((long)ItemId.IDC_Item) : -1;
            }
        }

        private void Pick(int group, int item)
        {
            if (item < 0)
            {
                return;
            }
            Set.SetUInt((long)ItemId.IDC_Group, 9, group);
            Set.SetUInt((long)ItemId.IDC_Item, 9, item);
            List other = Find(Lists[1 - group], true) as List;
            if (other != null)
            {
                other.SelectedIndex = -1;
            }
        }

        /// <summary>Adds the list typed in the edit box ("Mon, Tue, Wed") to the user's file.</summary>
        private void AddUserList()
        {
            Edit edit = Find("IDC_AutoFillEdit", true) as Edit;
            string[] entries = edit == null ? new string[0] : edit.Text.Split(new[] { ',', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
            if (entries.Length == 0)
            {
                return;
            }
            List<string> lists = ReadLists(UserFile);
            lists.Add(string.Join(", ", entries));
            WriteUserLists(lists);
            edit.Text = string.Empty;
            Fill();
            Pick(1, lists.Count - 1);
            List user = Find(Lists[1], true) as List;
            if (user != null)
            {
                user.SelectedIndex = lists.Count - 1;
            }
        }

        private void DeleteUserList()
        {
            List<string> lists = ReadLists(UserFile);
            if (!Set.ItemExist((long)ItemId.IDC_Group) || Set.GetUInt((long)ItemId.IDC_Group) != 1 || Set.GetUInt((long)ItemId.IDC_Item) >= lists.Count)
            {
                return;
            }
            lists.RemoveAt(Set.GetUInt((long)ItemId.IDC_Item));
            WriteUserLists(lists);
            Set.RemoveItem((long)ItemId.IDC_Group);
            Set.RemoveItem((long)ItemId.IDC_Item);
            Fill();
        }
    }
}
