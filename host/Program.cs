// Start: dotnet run --project host [-- --screen 854x480] [--data DIR]; then commands on standard input.
using System;
using System.IO;

int width = 854, height = 480;
string data = Path.Combine(AppContext.BaseDirectory, "data");
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--screen")
    {
        string[] size = args[i + 1].Split('x');
        width = int.Parse(size[0]);
        height = int.Parse(size[1]);
    }
    else if (args[i] == "--data")
        data = Path.GetFullPath(args[i + 1]);
}
string helpUrl = Environment.GetEnvironmentVariable("HELP_URL");
Host host = new Host(width, height, data, string.IsNullOrEmpty(helpUrl) ? null : helpUrl, Console.WriteLine);
string line;
while ((line = Console.ReadLine()) != null && host.Run(line))
{
}
