/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace ESControls
{
	public class Class1
	{
		public Class1()
		{
		}
	}
}
