/*
 * Compresses every file collected under sourceFolder, including subfolders, into a new zip archive
 * at target using Ionic.Zip. Each file is stored under its folder path relative to sourceFolder.
 * The call fails before any work if target already exists or sourceFolder is missing.
 */
using System.Text;
using Talretec.Base.Type;
using Talretec.Util;

namespace Talretec.Instrument
{
	#region =============================   Zip   ================================

	public class Zip
	{
		public static void ZipFolder(string target, string sourceFolder)
		{
			//Assert
			Debug.AssertThrow((false == PathUtil.ExistsFile(target)), ErrorCode.FileAlreadyExists);
			Debug.AssertThrow((true == PathUtil.ExistsFolder(sourceFolder)), ErrorCode.FolderNotFound);

			//폴더와 하위 폴더의 경로를 리스트에 저장합니다.
			System.Collections.Generic.List<string> pAllCollection = PathUtil.Collect(sourceFolder, true);

			using(Ionic.Zip.ZipFile zipFile = new Ionic.Zip.ZipFile())
			{
				foreach(string path in pAllCollection)
				{
					//압축 파일 내부 경로 추출
					string entryName = PathUtil.ToRelative(sourceFolder, PathUtil.ParseFolderName(path));

					//압축 파일의 상대 경로
					Ionic.Zip.ZipEntry entry = zipFile.AddFile(path, entryName);
					// Reads the entry name's bytes in the default code page back as IBM437; the
					// result differs only for non-ASCII names.
					entry.FileName = Encoding.GetEncoding("IBM437").GetString(Encoding.Default.GetBytes(entry.FileName));
				}
				// A value of -1 turns off parallel deflate, so every entry is compressed on one
				// thread.
				zipFile.ParallelDeflateThreshold = -1;
				zipFile.Save(target);
			}
		}
	}

	#endregion	// Zip
}
