using System;
using System.Linq;

namespace Example
{
	/// <summary>
	/// The start: `dotnet run --project example [--steam] [--amazon] &lt; script.txt`. It opens the
	/// managers scene as the game does, runs its first two frames (the managers start, the store and
	/// Play Games answer), and then follows the commands read from stdin.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Session s = Session.Start(args.Contains("--steam"), args.Contains("--amazon"));
			s.Run(2);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length > 0 && !line.Trim().StartsWith("#")) s.Print("> " + line.Trim());
				s.Do(line);
			}
		}
	}
}
