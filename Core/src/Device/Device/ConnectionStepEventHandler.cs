namespace A
{
	/// <summary>Tells that a connect has come to a step that asks the user (VYD.StepChanged).</summary>
	public delegate void ConnectionStepEventHandler(object sender, ConnectionStepEventArgs e);
}
