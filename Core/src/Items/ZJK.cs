namespace A
{
	/// <summary>
	/// A data item that takes its content from another item: TD copies what it knows of the source
	/// (a contact, a message, a track, an app, or a phone's info) into this one. 009_A's Notify.cs
	/// calls it SetSourceDevice.
	/// </summary>
	public interface ZJK
	{
		void TD(object source);
	}
}
