// Stand-in for the store's server: the routes that 009_ZenviRio's MethodExecute calls, on 127.0.0.1.
// Start: dotnet run --project stubs/Server -- PORT [DATAFILE]
// The data comes from seed.json, or from DATAFILE when it exists; every change is written to DATAFILE when one is given.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using ZenviRio.Server;

if (args.Length < 1 || !int.TryParse(args[0], out var port))
{
    Console.Error.WriteLine("usage: ZenviRio.Server PORT [DATAFILE]");
    return 2;
}

var store = new Store(Path.Combine(AppContext.BaseDirectory, "seed.json"), args.Length > 1 ? Path.GetFullPath(args[1]) : null);

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
var app = builder.Build();

// The app reads the name after "Initial Catalog = " from this text; a new name makes it reload all its data.
app.MapGet("/api/checksettings", () =>
    Results.Text($"Data Source=127.0.0.1;Initial Catalog = {store.Database};Integrated Security=True"));

app.MapGet("/api/all", () => Json(store.All()));
app.MapGet("/api/objects", () => Json(store.Objects()));
app.MapGet("/api/allbarcodes", () => Json(store.Barcodes()));

// No user for the password: 404 with an empty body, which the app takes as no user.
app.MapGet("/api/user/{password}", (string password) =>
    store.User(password) is { } user ? Json(user) : Results.NotFound());

app.MapPost("/api/savegood", (GoodsItems good) => Answer(() => store.SaveGood(good)));
app.MapPost("/api/saveprice", (PriceItems price) => Answer(() => store.SavePrice(price)));
app.MapPost("/api/savebarcode", (BarcodesItems barcode) => Answer(() => store.SaveBarcode(barcode)));
app.MapPost("/api/saveoperation", (int objectid, int opertype, List<OperationsMobile> lines) =>
    Answer(() => store.SaveOperation(objectid, opertype, lines)));
app.MapPost("/api/collectbarcode", (List<string> values) => Answer(() => store.CollectBarcodes(values)));

Console.WriteLine($"Store server stand-in, database {store.Database}, on http://127.0.0.1:{port}");
app.Run();
return 0;

// Answers are written with the app's own property names (PascalCase), which Newtonsoft reads.
static IResult Json(object value) => Results.Json(value, Store.Json);

static IResult Answer(Func<object> save)
{
    try
    {
        return Json(save());
    }
    catch (StoreException e)
    {
        return Results.Text(e.Message, statusCode: e.Status);
    }
}
