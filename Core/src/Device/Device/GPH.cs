namespace A
{
	/// <summary>The unit of a volume's figures (FPH.DB). Alias: AB (001) = BYTE.</summary>
	public enum GPH
	{
		BYTE = 0,

		AB = BYTE,
	}
}
