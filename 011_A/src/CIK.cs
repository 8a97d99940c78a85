namespace A
{
	/// <summary>Makes an array of contacts (VDK.JH).</summary>
	internal sealed class CIK
	{
		internal static FLH[] I(int length)
		{return new FLH[length];}
	}
}
