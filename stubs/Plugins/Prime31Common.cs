// Stand-in for Prime31's common types (P31Error, Utils), written for this project.
namespace Prime31
{
	public class P31Error
	{
		readonly string _message;

		internal P31Error(string message)
		{
			_message = message;
		}

		public override string ToString()
		{
			return _message;
		}
	}

	public static class Utils
	{
		// Prime31 writes the object to the debug log, which is not screen output.
		public static void logObject(object obj)
		{
		}
	}
}
