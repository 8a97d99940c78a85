using A;
using Xunit;

namespace Tests.Contracts
{
	/// <summary>005_A's string table, whose resource is not shipped.</summary>
	public class StringTableTests
	{
		[Fact]
		public void Without_its_resource_the_table_gives_the_marker()
		{
			Assert.Equal("#1234", RNC.I(1234));
		}
	}
}
