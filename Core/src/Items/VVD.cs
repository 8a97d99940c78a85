using System;

namespace A
{
	/// <summary>
	/// A data item over a record (006_A's twin: DataItemBase). A new item is added; YQ accepts it
	/// (a deleted one leaves: detached) and keeps a copy of its record; XT marks an unchanged item
	/// modified; WT deletes it (a never accepted one leaves at once); VT rejects: the record goes back
	/// to the copy and the item to unchanged, or leaves if it was new. RT opens an edit and TT ends
	/// it: an unchanged item is then modified.
	/// </summary>
	public abstract class VVD<T> : XVD where T : class, ICloneable, new()
	{
		private T data;
		private T accepted;
		private YVD state = YVD.Added;
		private bool editing;

		protected VVD()
		{
		}

		protected VVD(T data)
		{
			this.data = data;
		}

		/// <summary>The record; an empty one is made when there is none.</summary>
		public T AQ
		{
			get
			{
				if (this.data == null)
				{
					this.data = new T();
				}
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}

		public YVD BU
		{
			get { return this.state; }
		}

		public virtual void YQ()
		{
			this.state = this.state == YVD.Deleted || this.state == YVD.Detached ? YVD.Detached : YVD.Unchanged;
			this.accepted = (T)this.AQ.Clone();
		}

		public void XT()
		{
			if (this.state == YVD.Unchanged)
			{
				this.state = YVD.Modified;
			}
		}

		public void WT()
		{
			this.state = this.state == YVD.Added || this.state == YVD.Detached ? YVD.Detached : YVD.Deleted;
		}

		public void VT()
		{
			if (this.state == YVD.Added || this.state == YVD.Detached)
			{
				this.state = YVD.Detached;
				return;
			}
			if (this.accepted != null)
			{
				this.data = (T)this.accepted.Clone();
			}
			this.state = YVD.Unchanged;
		}

		public void RT()
		{
			this.editing = true;
		}

		public void TT()
		{
			if (this.editing)
			{
				this.editing = false;
				this.XT();
			}
		}
	}
}
