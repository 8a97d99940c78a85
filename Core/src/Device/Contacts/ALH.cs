using System;

namespace A
{
	/// <summary>
	/// A contact field's category (flags). 011_A registers its labels by value: its many phone labels
	/// under (ALH)2; three labels each (home, work, other) under 32, 4 and 256; three services under
	/// 128; one label under 64; two under 1024. Read against the catalogues of 002_A and 012_A (phones,
	/// then e-mail, messenger, event, address, organization and url labels), 2 is Phone, 128
	/// InstantMessenger, 64 Organization, 1024 Event; of 32, 4 and 256, in 011_A's order, 32 is Email,
	/// 4 Address and 256 Url. 009_A's D (other numbers) is found in no catalogue: 1.
	/// Aliases: C, zC (012) = Phone; H, vC = Email; I, EC = InstantMessenger; K, wC = Event;
	/// F, sC = Address (009_A's postal addresses); G, xC = Organization (its workplaces);
	/// E, yC = Url (its web addresses).
	/// </summary>
	[Flags]
	public enum ALH
	{
		None = 0,
		D = 1,
		Phone = 2,
		Address = 4,
		Email = 32,
		Organization = 64,
		InstantMessenger = 128,
		Url = 256,
		Event = 1024,

		C = Phone,
		zC = Phone,
		F = Address,
		sC = Address,
		H = Email,
		vC = Email,
		G = Organization,
		xC = Organization,
		I = InstantMessenger,
		EC = InstantMessenger,
		E = Url,
		yC = Url,
		K = Event,
		wC = Event,
	}
}
