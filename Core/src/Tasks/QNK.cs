namespace A
{
	/// <summary>Handler of a task's StepChanged event (ZALRELIN.Device.IAsyncTaskEvents).</summary>
	public delegate void QNK(object sender, RNK e);
}
