using Talretec.Base.Type;

namespace Talretec.Filter.Presentation
{
	#region ===========================   SaveManager   ========================

	/// <summary>
	/// 저장되는 개체의 정보를 모아 관리하는 Class 입니다.
	/// </summary>
	public sealed class SaveManager<TObject>
	{
		#region Members

		private readonly List<MapPair<TObject, string>> collection
			= List<MapPair<TObject, string>>.Create();

		private readonly string prefix;
		#endregion




		#region Special Member Function

		/// <summary>
		/// The prefix is the path stem for generated names, e.g. "slides/slide" yields
		/// "slides/slide1.xml".
		/// </summary>
		private SaveManager(string prefix)
		{
			Debug.AssertThrow((prefix != null), ErrorCode.Null);

			this.prefix = prefix;
		}

		public static SaveManager<TObject> Create(string prefix)
		{
			return (new SaveManager<TObject>(prefix));
		}

		#endregion //Special Member Function





		#region Accessor
		public List<MapPair<TObject, string>> Collection
		{
			get { return this.collection; }
		}

		public string Prefix
		{
			get { return this.prefix; }
		}

		#endregion //Accessor





		#region Member Function
		
		/// <summary>
		/// 파일의 위치 정보를 제공합니다.
		/// </summary>
		/// <remarks>
		/// 이미 저장된 개체의 경우 그 정보를 리턴하고 존재하지 않을 경우 정보를
		/// 추가하고 리턴합니다.
		/// </remarks>
		public string GetName(TObject obj)
		{
			// Numbering follows first-request order starting at 1; a second call for the same
			// object returns its earlier name.
			Debug.AssertThrow((obj != null), ErrorCode.Null);

			MapPair<TObject, string> result = this.Find(obj);
			if (result != null)
			{
				return result.Value;
			}
			else
			{
				string pathName =
					   this.Prefix
					 + (this.Collection.Count + 1).ToString()
					 + ".xml";
				this.Collection.Add(MapPair<TObject, string>.Create(obj, pathName));

				return pathName;
			}
		}

		/// <summary>
		/// 저장된 개체의 정보를 검색합니다.
		/// </summary>
		private MapPair<TObject, string> Find(TObject obj)
		{
			Debug.AssertThrow((obj != null), ErrorCode.Null);

			foreach (MapPair<TObject, string> info in this.Collection)
			{
				// Compares by reference, so two equal but distinct objects get separate part
				// names.
				if ((object)info.Key == (object)obj)
				{
					return info;
				}
			}

			return null;
		}
		#endregion
	}

	#endregion	// SaveManager
}
