using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// A group of tasks: UF adds them, FB starts the group, which runs them one after the other, in
	/// the order added, as its sub-tasks, and reports its progress after each. It succeeds when all
	/// did. Its first handler runs when all have finished, before the callback; the item callback
	/// is kept as the group's argument (the callers hand it to the tasks themselves).
	/// </summary>
	public class GNK : RLK
	{
		private readonly List<RLK> tasks = new List<RLK>();

		public GNK(BKK completed, BKK callback, DKK itemCallback, object state) : base(null, itemCallback, callback, state)
		{
			if (completed != null)
			{
				this.AF += completed;
			}
		}

		public void UF(RLK task)
		{
			lock (this.tasks)
			{
				this.tasks.Add(task);
			}
		}

		protected override bool I(object argument)
		{
			RLK[] all;
			lock (this.tasks)
			{
				all = this.tasks.ToArray();
			}
			bool succeeded = true;
			for (int index = 0; index < all.Length; index++)
			{
				if (this.QB)
				{
					return false;
				}
				succeeded &= this.KE(all[index]);
				this.LC((index + 1) * 100 / all.Length);
			}
			return succeeded;
		}
	}
}
