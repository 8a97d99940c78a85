namespace A
{
	/// <summary>A message folder of the phone (CEK.Folders): its name and number.</summary>
	internal class FEK
	{
		internal FEK(int id, string name)
		{
			this.Id = id;
			this.Name = name;
		}

		public int Id { get; }

		public string Name { get; }
	}
}
