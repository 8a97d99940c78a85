namespace A
{
	/// <summary>
	/// A phone's messages: PM sends one (the task comes out in the last argument), AB clears them,
	/// YM tells of a change, TM counts them, ET lists the threads, FT the messages, IB what it supports.
	/// </summary>
	public interface JOH
	{
		ROH PM(string number, string text, SOH kind, BKK callback, out MMK task);

		MMK AB(BKK callback, object state);

		event KOH YM;

		int TM { get; }

		NOH ET { get; }

		MOH FT { get; }

		POH IB { get; }
	}
}
