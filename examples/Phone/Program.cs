// The start: installs DorroLin on the stand-in device (stubs/Android), launches its MainLauncher
// activity and passes the user's commands from standard input, one a line. The device prints the
// screen after the start and after each command; the app's own log goes to standard error.
using System;
using Android;

class Program
{
	static void Main()
	{
		var screen = Console.Out;
		Console.SetOut(Console.Error);
		Device.Install(typeof(DorroLin.Resource).Assembly, typeof(DorroLin.Resource));
		Device.Launch();
		screen.Write(Device.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			screen.WriteLine("> " + line);
			screen.Write(Device.Execute(line));
		}
	}
}
