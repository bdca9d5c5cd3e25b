// The start: `dotnet run --project example` reads commands from standard input, one a line (see
// Runner), until the input ends, `quit`, or the game quits.
using System;

namespace Example
{
	public static class Program
	{
		public static void Main()
		{
			var runner = new Runner(Console.Out);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!runner.Execute(line)) break;
			}
		}
	}
}
