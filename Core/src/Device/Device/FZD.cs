using System.ComponentModel;

namespace A
{
	/// <summary>What a connection asks before it goes on (VYD.QD): the request I; Cancel stops it.</summary>
	public class FZD : CancelEventArgs
	{
		public FZD(GZD request)
		{
			this.I = request;
		}

		public GZD I { get; }
	}
}
