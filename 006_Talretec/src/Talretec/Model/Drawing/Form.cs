using Talretec.Base.Type;
using System;

namespace Talretec.Model.Drawing
{
	/// <summary>
	/// 그림 개체
	/// </summary>
	public abstract class Form : Publisher, IDisposable
	{
		/// <summary>
		/// Forms.Add expects ids above 1 and may overwrite this with an automatic id.
		/// </summary>
		public abstract int Id { get; set; }
		public abstract string Name { get; set; }
		public abstract bool? Hidden { get; set; }
		public abstract string Desc { get; set; }
		public abstract Transformation Transformation { get; set; }

		// Finalizer: called at garbage collection time.
		~Form()
		{
			// Passes false so overrides skip managed cleanup when reached from the finalizer.
			Dispose(false);
		}

		/// <summary>
		/// Frees resources under control of this object, by calling 
		/// the overloaded Dispose method with the disposing parameter
		/// set to true. Note that this method will not be called if
		/// the system calls the finalizer instead.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			// Since the deterministic finalization of unmanaged
			// resources has occured, the garbage collector should be
			// notified to not bother calling the finalizer to do the
			// job for us at garbage collection time.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Performs the actual freeing of resources, and is allowed to be
		/// called more than once.
		/// </summary>
		/// <param name="disposing">"true" to free all resources, "false"
		/// to only free unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
