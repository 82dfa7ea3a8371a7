using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using ZenviRio.DataBase;
using ZenviRio.Methods;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenviRio.Tests;

/// <summary>The store server stand-in on a free loopback port, with its data file in a temp folder; Settings point at it.</summary>
public sealed class ServerFixture : IDisposable
{
    readonly Process server;
    readonly string folder = Directory.CreateTempSubdirectory("zenvirio-").FullName;

    public ServerFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Address = $"127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();

        // tests/ZenviRio.Tests/bin/CONFIG/net10.0/ -> stubs/Server/bin/CONFIG/net10.0/
        var bin = new DirectoryInfo(AppContext.BaseDirectory);
        var root = bin.Parent.Parent.Parent.Parent.Parent.FullName;
        var dll = Path.Combine(root, "stubs", "Server", "bin", bin.Parent.Name, bin.Name, "ZenviRio.Server.dll");
        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
        {
            ArgumentList = { dll, Address.Split(':')[1], DataFile },
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        server = Process.Start(start);
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();

        Settings.ipPort = Address;
        for (var i = 0; !MethodExecute.CheckConnection(); i++)
        {
            if (i == 100 || server.HasExited)
                throw new InvalidOperationException($"The server stand-in did not start: {dll}");
            Thread.Sleep(200);
        }
    }

    public string Address { get; }

    /// <summary>Where the server writes all it keeps after each change.</summary>
    public string DataFile => Path.Combine(folder, "store.json");

    /// <summary>The last item of a list the server keeps (Documents, BarcodeLists).</summary>
    public JsonElement LastKept(string list)
    {
        using var doc = JsonDocument.Parse(File.ReadAllText(DataFile));
        var items = doc.RootElement.GetProperty(list);
        return items[items.GetArrayLength() - 1].Clone();
    }

    /// <summary>A new empty local store, as on a first start.</summary>
    public void NewDatabase() =>
        App.database = new DataBaseRepository(Path.Combine(folder, $"{Guid.NewGuid():N}.db"));

    public void Dispose()
    {
        server.Kill(true);
        server.WaitForExit();
        Directory.Delete(folder, true);
    }
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}
