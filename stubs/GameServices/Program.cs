// Stand-in for the games' HTTP server: AppDash events, cloud config and leaderboards, and level uploads.
using System.Text.Json;

// Arguments: a port, or "--urls http://127.0.0.1:<port>" (only the port is taken: it always listens on
// loopback), default 5050; and "--data <folder>" (else $GAMESERVICES_DATA, else ~/.vxengine/GameServices)
// for the scores and the uploaded files.
int port = 5050;
string dataFolder = Environment.GetEnvironmentVariable("GAMESERVICES_DATA");
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--urls" && i + 1 < args.Length)
        port = new Uri(args[++i]).Port;
    else if (args[i] == "--data" && i + 1 < args.Length)
        dataFolder = args[++i];
    else if (int.TryParse(args[i], out int p))
        port = p;
}
if (string.IsNullOrEmpty(dataFolder))
    dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".vxengine", "GameServices");
Directory.CreateDirectory(dataFolder);

var builder = WebApplication.CreateBuilder();
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenLocalhost(port));
builder.Logging.SetMinimumLevel(LogLevel.Warning);
// The games read the names as they wrote them (appId, IsNewHightScore, ...).
builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();

// Events: kept in memory, one line printed for each.
var events = new List<string>();
app.MapPost("/api/v1/events/log/{appKey}/{tag}", async (string appKey, string tag, HttpRequest request) =>
{
    string line = $"event {appKey}/{tag} {await new StreamReader(request.Body).ReadToEndAsync()}";
    lock (events)
        events.Add(line);
    Console.WriteLine(line);
});

// Cloud config: the flags of cloudconfig.json (read on every request), as the entries AppDashManager reads.
string configPath = Path.Combine(AppContext.BaseDirectory, "cloudconfig.json");
var configFileOptions = new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip };
app.MapGet("/api/v1/cloudconfig/{appId}", (string appId) =>
{
    var flags = JsonSerializer.Deserialize<Dictionary<string, bool>>(File.ReadAllText(configPath), configFileOptions);
    Console.WriteLine($"cloud config for {appId}: {string.Join(", ", flags.Select(f => f.Key + "=" + f.Value))}");
    return new { entries = flags.Select(f => new { key = f.Key, typ = "bool", val = f.Value.ToString() }) };
});

// Leaderboards: each player's best per (appId, leaderboard, gameMode), saved to scores.json.
string scoresPath = Path.Combine(dataFolder, "scores.json");
var scores = File.Exists(scoresPath)
    ? JsonSerializer.Deserialize<List<LeaderboardEntry>>(File.ReadAllText(scoresPath))
    : new List<LeaderboardEntry>();

List<LeaderboardEntry> Board(string appId, string leaderboard, string gameMode) =>
    scores.Where(e => e.appId == appId && e.leaderboard == leaderboard && e.gameMode == gameMode)
        .OrderByDescending(e => e.score).ToList();

app.MapGet("/leaderboard/get/{appId}/{id}/{gameMode}", (string appId, string id, string gameMode) =>
{
    lock (scores)
        return Board(appId, id, gameMode);
});

// Answers whether the entry beats the player's own best, and in msg that earlier best (0 for a first score).
app.MapPost("/leaderboard/update", (LeaderboardEntry entry) =>
{
    lock (scores)
    {
        var board = Board(entry.appId, entry.leaderboard, entry.gameMode);
        var best = board.Find(e => e.id == entry.id);
        bool isNewBest = best == null || entry.score > best.score;
        long previous = best?.score ?? 0;
        if (isNewBest)
        {
            scores.Remove(best);
            scores.Add(entry);
            File.WriteAllText(scoresPath, JsonSerializer.Serialize(scores));
            best = entry;
        }
        Console.WriteLine($"score {entry.leaderboard}/{entry.gameMode} {entry.name}: {entry.score} (best {best.score}, previous {previous})");
        return new { msg = previous.ToString(), IsNewHightScore = isNewBest };
    }
});

// Level uploads (ChaoticWorkshop): a "fileinfo" request, then one "filedata" request per file, all
// posted to the root and stored under uploads/<usrid>/<sandboxname>; answered as "result=success".
app.MapPost("/", async (HttpRequest request) =>
{
    string folder = Path.Combine(dataFolder, "uploads",
        Path.GetFileName(request.Headers["usrid"].ToString()), Path.GetFileName(request.Headers["sandboxname"].ToString()));
    Directory.CreateDirectory(folder);
    string dataType = request.Headers["datatype"];
    if (dataType == "fileinfo")
    {
        await File.WriteAllTextAsync(Path.Combine(folder, "info.txt"), request.Headers["title"] + "\n" + request.Headers["desc"]);
    }
    else if (dataType == "filedata")
    {
        foreach (var file in (await request.ReadFormAsync()).Files)
        {
            using var stream = File.Create(Path.Combine(folder, Path.GetFileName(file.FileName)));
            await file.CopyToAsync(stream);
        }
    }
    else
    {
        return "result=failed;info=unknown datatype '" + dataType + "'";
    }
    Console.WriteLine($"upload {dataType} into {folder}");
    return "result=success";
});

app.Start();
Console.WriteLine($"Game server stand-in listening on http://localhost:{port}/ (data in {dataFolder})");
app.WaitForShutdown();

/// <summary>One leaderboard row, named as the games send it.</summary>
class LeaderboardEntry
{
    public string appId { get; set; }
    public string leaderboard { get; set; }
    public string id { get; set; }
    public string icon { get; set; }
    public string name { get; set; }
    public string platform { get; set; }
    public string gameMode { get; set; }
    public long score { get; set; }
    public long auxscore { get; set; }
}
