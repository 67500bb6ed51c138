// Stand-in for the engine's cloud-storage service kinds (TalretecOfficeModule).
namespace TalretecOfficeModule
{
    /// <summary>
    /// The cloud storage services a document can be opened from or saved to. The parts name each
    /// service in three spellings; they are one value.
    /// </summary>
    public enum CloudServiceType
    {
        Undefined = 0,
        Dropbox = 1,
        GoogleDrive = 2,
        YandexDisk = 3,
        DROPBOX = Dropbox,
        GOOGLE_DRIVE = GoogleDrive,
        YANDEX_DISK = YandexDisk,
        dropbox = Dropbox,
        googledrive = GoogleDrive,
        yandexdisk = YandexDisk
    }
}
