/*
 * Forms is an ordered list of Form objects that can assign ids itself. Its Id is a counter
 * starting at 2. Add with autoId set gives the form the next value, then walks any Group's
 * children depth-first so each nested form also gets a fresh id.
 */
using Talretec.Base.Type;
using System;

namespace Talretec.Model.Drawing
{
	/// <summary>
	/// 그림 개체 묶음
	/// </summary>
	public sealed class Forms : Publisher, IDisposable
	{
		public int Id
		{
			get { return this.id; }
			set { this.id = value; }
		}
		public List<Form> Collection
		{
			get { return this.collection; }
			set
			{
				Debug.AssertThrow(value != null, ErrorCode.NullReference);
				this.collection = value;
			}
		}
		public Form this[int index]
		{
			get { return (index >= this.Collection.Count) ? null : this.Collection[index]; }
		}

		//constructor    
		private Forms() { }
		
		// Variables that enable you to reference talretec types.
		private int id = 2;
		private List<Form> collection = List<Form>.Create();

		//factory
		public static Forms Create()
		{
			return new Forms();
		}

		public void Dispose()
		{
			this.Collection.Dispose();
		}
		
		//method     
		public void Add(Form form, bool autoId)
		{
			if (form == null)
				return;

			if (autoId == true)
			{
				// Post-increment: with Id at 5, the form gets 5 and the counter moves to 6 before
				// its children are numbered 6, 7 and so on.
				form.Id = this.Id++;
				if (form is Group)
					this.ResetId(form as Group);
			}

			// With autoId false the caller's id is kept, but it must still be above 1.
			Debug.AssertThrow(form.Id > 1, ErrorCode.Fail);
			this.Collection.Add(form);
		}
		
		//private method
		private void ResetId(Group group)
		{
			Debug.AssertThrow(group != null, ErrorCode.NullReference);
			foreach (Form child in group.Childs)
			{
				child.Id = this.Id++;
				if (child is Group)
					this.ResetId(child as Group);
			}
		}
	}
}
