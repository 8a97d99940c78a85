namespace A
{
	internal sealed class GGM
	{
		/// <summary>
		/// One shared array for the whole process; null until assigned.
		/// </summary>
		internal static byte[] I;
	}
}
