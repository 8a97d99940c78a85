namespace A
{
	/// <summary>The settings of a connection (RYD): HC sets what it may do (TYD), IC turns it on or off.</summary>
	public interface SYD
	{
		void HC(TYD flags);

		void IC(bool on);
	}
}
