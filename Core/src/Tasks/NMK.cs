using System.ComponentModel;

namespace A
{
	/// <summary>
	/// The progress of a task. ZE and ProgressChanged are one event under two names (009_A uses
	/// both); each report carries the percentage and the task's user state.
	/// </summary>
	public interface NMK
	{
		event ProgressChangedEventHandler ZE;

		event ProgressChangedEventHandler ProgressChanged;
	}
}
