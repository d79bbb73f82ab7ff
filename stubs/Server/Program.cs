// Replacement of the fair's web API: serves the endpoints until stopped (Ctrl+C).
// Options: --host ADDRESS (127.0.0.1), --port N (5080), --data FOLDER (data/ beside the program).
using System;
using System.IO;
using System.Threading;
using Norraro.Server;

string host = "127.0.0.1", data = Path.Combine(AppContext.BaseDirectory, "data");
int port = 5080;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--host": host = args[i + 1]; break;
        case "--port": port = int.Parse(args[i + 1]); break;
        case "--data": data = Path.GetFullPath(args[i + 1]); break;
        default: Console.Error.WriteLine("unknown option " + args[i]); return 1;
    }
}
using var server = new FairServer(data, host, port);
Console.WriteLine($"listening on {server.Address}, data from {data}");
Thread.Sleep(Timeout.Infinite);
return 0;
