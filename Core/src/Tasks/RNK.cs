using System.ComponentModel;

namespace A
{
	/// <summary>
	/// A step of a task, reported through StepChanged: its name (also RB) and level. The handler may
	/// answer: Cancel stops the task, Result hands it a value (a chosen path), IsHandled says the
	/// step was dealt with.
	/// </summary>
	public class RNK : CancelEventArgs, PNK
	{
		private readonly string name;
		private readonly RMK level;

		public RNK(string name, RMK level)
		{
			this.name = name;
			this.level = level;
		}

		public string Name
		{
			get { return this.name; }
		}

		public string RB
		{
			get { return this.name; }
		}

		public RMK Level
		{
			get { return this.level; }
		}

		RMK PNK.HB
		{
			get { return this.level; }
		}

		public bool IsHandled { get; set; }

		public object Result { get; set; }
	}
}
