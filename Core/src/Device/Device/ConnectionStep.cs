namespace A
{
	/// <summary>A step of a connect that the user is asked about (VYD.StepChanged; ConnectionStepEventArgs).</summary>
	public enum ConnectionStep
	{
		Connected,
		UsbDebuggingRequired,
		AuthorizationRequired,
		InstallationRequired,
		ReconnectRequired,
		UnlockRequired,
		PermissionRequired,
		ReadyForBackup,
		ReadyForRestore,
	}
}
