namespace ZALRELIN.Device
{
	/// <summary>How a photo is turned (011_A's photo item). I is the upright default.</summary>
	public enum PhotoOrientation
	{
		I = 0,
	}
}
