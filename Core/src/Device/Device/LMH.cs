namespace A
{
	/// <summary>
	/// A phone as the program drives it: its connection AC, info NC, file system MC and its data
	/// managers (apps LB, data exchange SB, call log TB, connection flags GB, contacts ZB, GIH WB,
	/// media library PB, message folders OB, app files QB, messages NB, storage YB); AB tells whether
	/// the plug-in supports the phone. 002_A's YAL and 012_A's BackupMobileDevice implement it.
	/// </summary>
	public interface LMH
	{
		RYD AC { get; }

		HIH NC { get; }

		HMH MC { get; }

		RJH LB { get; }

		CKH SB { get; }

		NKH TB { get; }

		NMH GB { get; }

		VKH ZB { get; }

		GIH WB { get; }

		bool AB { get; }

		VNH PB { get; }

		AOH OB { get; }

		QNH QB { get; }

		JOH NB { get; }

		EPH YB { get; }
	}
}
