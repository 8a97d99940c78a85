// Stands in for MonoMac.ObjCRuntime.Selector: a selector's name; == compares names, as selectors
// with one name are one selector.
namespace MonoMac.ObjCRuntime
{
	public class Selector
	{
		public Selector(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public static bool operator ==(Selector a, Selector b)
		{
			if ((object)a == null || (object)b == null)
				return (object)a == (object)b;
			return a.Name == b.Name;
		}

		public static bool operator !=(Selector a, Selector b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj as Selector == this;
		}

		public override int GetHashCode()
		{
			return Name == null ? 0 : Name.GetHashCode();
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
