using TalretecOfficeModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Open/save dialog of a cloud storage service (Dropbox, Google Drive, Yandex Disk): the same
    /// file name and file type handling as the Netffice dialog, on the service's root folder.
    /// </summary>
    public class NetworkFileDlg : CommonNetfficeFileDlg
    {
        public enum NetworkFileDlgType
        {
            Open = 0,
            Save = 1,

            TypeOpen = Open,
            networkfile_type_open = Open,

            TypeSave = Save,
            networkfile_type_save = Save
        }

        private readonly CloudServiceType serviceType;

        public NetworkFileDlg(Talretec.Controls.Engine engine, NetworkFileDlgType type, CloudServiceType serviceType)
            : base(engine, type == NetworkFileDlgType.Open ? NetfficeDlgType.Open : NetfficeDlgType.Save)
        {
            this.serviceType = serviceType;
        }

        /// <summary>
        /// The service's root, named by the service ("YandexDisk:/").
        /// </summary>
        protected override string GetRootPath()
        {
            return serviceType + ":";
        }
    }
}
