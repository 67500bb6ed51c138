using System;
using Talretec.Base.Type;
using Debug = Talretec.Base.Type.Debug;
using StringUtil = Talretec.Office.Util.StringUtil;
using PathUtil = Talretec.Office.Util.PathUtil;

namespace Talretec.Model.Drawing {
	/// <summary>
	/// 이미지를 관리하는 클래스 (Image는 객체 생성에 에러가 날 가능성이 있으므로 다른 이름을 붙인다)<br/>
	/// Shape, Slide, Theme, Table Style 등에서 배경 및 3d rendered 되는 면, <see cref="ImageBrush"/>로 참조된다.
	/// </summary>
	public sealed class BinarySource : IDisposable {
		// properties

		readonly bool embed;
		public bool Embed {
			get { return embed; }
		}

		// if 'embed'가 true, 이 프로퍼티는 null이다
		readonly string pathName;
		public string PathName {
			get { return pathName; }
		}

		// if 'embed'가 false, 이 프로퍼티는 null이다
		readonly string streamSourcePath; // "ppt/media/image.jpeg" 현재 경로
		public string StreamSourcePath {
			get { return streamSourcePath; }
		}

		readonly string fileExt; // .gif .jpg .png .tif .bmp

		public string FileExt {
			get { return fileExt; }
		}

		/// <summary>
		/// Reference count of owners; reaching zero drops the source from its manager.
		/// </summary>
		int refCount;
		public int RefCount {
			get { return refCount; }

			// Setting the count to zero removes the source from the manager, which leaves the
			// count at zero; the nonzero branch only asserts, so it does not
			// recurse.
			set {
				refCount = value;

				if (refCount == 0) {
					BinaryManager.Remove(this);
					Dispose();
				}
				else
					Debug.Assert(refCount > 0);
			}
		}

		// variables

		readonly BinaryManager binaryManager;
		BinaryManager BinaryManager {
			get { return binaryManager; }
		}

		// constructors

		BinarySource(bool embed, string pathName, string streamSourcePath, string fileExt, BinaryManager manager) {
			// Embedded sources need a stream path; linked sources need a file path. The other path
			// is null.
			Debug.AssertThrow(manager != null);
			if (embed) {
				Debug.AssertThrow(!StringUtil.IsNullOrEmpty(streamSourcePath));
			} else {
				Debug.AssertThrow(pathName != null && pathName != "", ErrorCode.Warning);
			}
			Debug.AssertThrow(fileExt != null && fileExt != null, ErrorCode.Warning);

			this.embed = embed;
			this.pathName = pathName;
			this.streamSourcePath = streamSourcePath;
			this.fileExt = fileExt;
			binaryManager = manager;
			// Goes through the setter, so the count starts at 1 without any manager side effect.
			this.RefCount = 1;
		}

		public static BinarySource CreateFromLink(string pathName, BinaryManager manager) {
			return new BinarySource(false, pathName, null, PathUtil.GetExt(pathName), manager);
		}

		public static BinarySource CreateFromEmbed(string streamSourcePath, string fileExt, BinaryManager manager) {
			return new BinarySource(true, null, streamSourcePath, fileExt, manager);
		}

		/// <summary>
		/// Deliberately empty: releasing a source only lowers RefCount and never deletes or locks
		/// the underlying file.
		/// </summary>
		public void Dispose() {
			// do nothing
			//
			// Slide가 binarysource들을 iterate하면서 dispose를 요청하므로 dispose하지 않는다
			// 이렇게 하면 binarysource 해제시 RefCount를 0으로 줄이지만 파일을 지우지는 않는다
			// 원본파일을 읽을 경우 lock걸리는 문제 방지가 목적이다
		}
	}

	/// <summary>
	/// Manages binary objects (bitmap in local file or embedded image)<br/>
	/// 같은 원본파일을 참조하는 Source를 공유하고 RefCount를 증가시키는 역할을 수행한다
	/// </summary>
	public sealed class BinaryManager {
		// properties

		static readonly BinaryManager instance;
		public static BinaryManager Instance {
			get { return instance; }
		}

		readonly List<BinarySource> collection;
		List<BinarySource> Collection {
			get { return collection; }
		}

		public int Count {
			get { return Collection.Count; }
		}

		// constructors

		static BinaryManager() {
			instance = new BinaryManager();
		}

		BinaryManager() {
			collection = List<BinarySource>.Create();
		}

		// operations

		/// <summary>
		/// 원본파일을 참조하는 Source를 생성해서 리턴한다<br/>
		/// 같인 원본파일로부터 만들어진 Source가 이미 존재하면 새로 생성하지 않는다
		/// </summary>
		public BinarySource GetSource(bool embed, string pathName) {
			// Linked sources are looked up by exact, case-sensitive path string comparison.
			BinarySource source;

			// Each embedded request makes a new entry, so it starts at a count of 1, like a new
			// linked source.
			if (embed) {
				source = BinarySource.CreateFromEmbed(pathName, PathUtil.GetExt(pathName), this);
				Collection.Add(source);
			} else {
				source = Find(pathName);
				if (source == null) {
					source = BinarySource.CreateFromLink(pathName, this);
					Collection.Add(source);
				}
				else
					source.RefCount++;
			}

			return source;
		}

		/// <summary>
		/// Called from the RefCount setter when the count hits zero; calling it directly also
		/// lowers the count.
		/// </summary>
		public void Remove(BinarySource source) {
			Collection.Remove(source);
			if (source.RefCount > 0)
				source.RefCount--;
		}

		BinarySource Find(string pathName) {
			foreach (BinarySource src in Collection) {
				if (!src.Embed && src.PathName == pathName)
					return src;
			}

			return null;
		}
	}
}
