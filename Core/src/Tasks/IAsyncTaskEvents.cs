namespace ZALRELIN.Device
{
	/// <summary>The steps of a task (every RLK is one).</summary>
	public interface IAsyncTaskEvents
	{
		event A.QNK StepChanged;
	}
}
