using System;

namespace A
{
	/// <summary>
	/// A contact field's category (flags). Phone is 2 and InstantMessenger 128: 011_A's label table
	/// registers its phone labels under (ALH)2 and its three messenger services under (ALH)128. The
	/// other values follow the letter order of 009_A's names (C, D, E ... K, one bit each).
	/// Aliases: C, zC (012) = Phone; H, vC = Email; I, EC = InstantMessenger; K, wC = Event;
	/// F, sC = Address (postal); G, xC = Organization; E, yC = Url; D = other numbers.
	/// </summary>
	[Flags]
	public enum ALH
	{
		None = 0,
		Phone = 2,
		D = 4,
		Url = 8,
		Address = 16,
		Organization = 32,
		Email = 64,
		InstantMessenger = 128,
		Event = 512,

		C = Phone,
		zC = Phone,
		yC = Url,
		E = Url,
		F = Address,
		sC = Address,
		G = Organization,
		xC = Organization,
		H = Email,
		vC = Email,
		I = InstantMessenger,
		EC = InstantMessenger,
		K = Event,
		wC = Event,
	}
}
