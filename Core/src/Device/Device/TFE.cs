namespace A
{
	/// <summary>
	/// The descriptor of a phone as the bus reports it, before a plug-in has made a device of it
	/// (002_A's JZK takes one; 009_A's QSI reads its platform DR, the kind LockDown among them).
	/// </summary>
	public class TFE : FFE
	{
		public TFE(string path, string name, string id, string manufacturer, string model, UFE platform)
			: base(path, name, id, manufacturer, model, string.Empty, platform, string.Empty, string.Empty, false)
		{
		}
	}
}
