namespace A
{
	/// <summary>A phone's storage: the volumes VC, XO and YO.</summary>
	public interface EPH
	{
		FPH VC { get; }

		FPH XO { get; }

		FPH YO { get; }
	}
}
