/*
 * Holds one lazily created HwordFramework, which serves as a site for native calls and passes
 * file-open directory changes on to HwordFileDialogManager.
 */
using System;
using System.IO;
using HwordAppModule;

namespace Hword
{
    public class HwordFramework: IHwordFrameworkSiteProxy
    {
        private static HwordFramework s_Instance;
        private HwordFramework()
        {
        }

        public static HwordFramework Instance
        {
            get
            {
                if(s_Instance ==  null)
                {
                    s_Instance = new HwordFramework();
                }
                return s_Instance;
            }
        }

        public void ChangeFileOpenDirectory(string path)
        {
            // Paths that do not name an existing directory are ignored, so the open dialog keeps
            // its current folder.
            if(Directory.Exists(path))
            {
                HwordFileDialogManager.Instance.SetFolderPath(HwordFileDialogManager.Type.FileOpen, path);
            }
        }
    }
}
