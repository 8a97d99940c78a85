namespace A
{
	/// <summary>A device's GOH (002_A's YAL.JB gives none); no file shows a member of it.</summary>
	public interface GOH
	{
	}
}
