/*
 * Connectee names one end of a connector as a shape id plus an index, both checked when it is
 * created. Connection is a ShapeBase whose Start and Last ends hold such references.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
	public sealed class Connectee
	{
		private readonly int id;
		private readonly int index;

		public int Id
		{
			get { return id; }
		}
		public int Index
		{
			get { return index; }
		}

		private Connectee(int idValue, int indexValue)
		{
			// Ids below 2 are rejected, which matches Forms handing out ids from 2 upward; index 0
			// is allowed.
			Debug.AssertThrow(idValue >= 2, ErrorCode.Fail);
			Debug.AssertThrow(indexValue >= 0, ErrorCode.Fail);

			this.id = idValue;
			this.index = indexValue;
		}

		//factory
		public static Connectee Create(int id, int index)
		{
			return new Connectee(id, index);
		}
	}

	/// <summary>
	/// 연결선
	/// </summary>
	public sealed class Connection : ShapeBase
	{
		private bool isDisposed;

		//mapping
		public Connectee Start { get; set; }
		public Connectee Last { get; set; }

		//constructor
		private Connection() {}

		//factory
		public static Connection Create()
		{
			Connection connection = new Connection();
			connection.Init();
			return connection;
		}

		//method 
		protected override void Init()
		{
			base.Init();
		}

		protected override void Dispose(bool disposing)
		{
			// The flag turns repeat calls into no-ops, so base.Dispose runs at most once, and only
			// on the disposing path.
			if (isDisposed)
				return;

			// If disposing equals true, dispose all managed
			// and unmanaged resources.
			if (disposing)
			{
				base.Dispose(disposing);
			}

			isDisposed = true;
		}
	}
}
