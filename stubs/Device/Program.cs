// Stand-in for starting the app on an Android device: boots a device with the Core Processor and the app
// installed, launches the app, then reads device commands (one a line, # starts a comment) from a file or
// standard input and prints what each produces.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Host
{
	public static class Program
	{
		public const string CorePackage = "com.Garnebex.hos.coreprocessor";

		// A device with the core (unless withCore is false) and the app installed, the app launched.
		public static Device Boot (bool withCore)
		{
			var device = new Device ();
			if (withCore)
				device.Install (CorePackage, Assembly.Load ("CoreProcessor"));
			Assembly app = typeof (wlandroidui.Resource).Assembly;
			string manifest = Path.Combine (Path.GetDirectoryName (app.Location), "Properties", "AndroidManifest.xml");
			string package = (string)XDocument.Load (manifest).Root.Attribute ("package");
			device.Install (package, app);
			device.Launch (package);
			return device;
		}

		public static int Main (string[] args)
		{
			string file = args.FirstOrDefault (a => a != "--no-core");
			Device device = Boot (!args.Contains ("--no-core"));
			Console.Write (device.Output);
			device.Echo = Console.WriteLine;
			using TextReader input = file != null ? File.OpenText (file) : Console.In;
			for (string line; (line = input.ReadLine ()) != null;) {
				if (line.Trim ().Length == 0 || line.Trim ().StartsWith ("#"))
					continue;
				Console.WriteLine ("> " + line.Trim ());
				try {
					device.Run (line);
				} catch (Exception e) {
					while (e is TargetInvocationException && e.InnerException != null)
						e = e.InnerException;
					Console.WriteLine ($"error: {e.GetType ().Name}: {e.Message}");
				}
			}
			return 0;
		}
	}
}
