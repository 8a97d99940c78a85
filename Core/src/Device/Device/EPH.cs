using System;

namespace A
{
	/// <summary>A phone's storage: the volumes VC, XO and YO; ZO tells that they changed.</summary>
	public interface EPH
	{
		FPH VC { get; }

		FPH XO { get; }

		FPH YO { get; }

		event EventHandler ZO;
	}
}
