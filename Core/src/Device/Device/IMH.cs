namespace A
{
	/// <summary>The path rules of a phone's file system (006_A's FileSystemCharConverter): I joins two parts.</summary>
	public interface IMH
	{
		string I(string first, string second);
	}
}
