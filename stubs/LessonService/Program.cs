// Replacement for the lessons web service that the app calls (CommonLib's URLs).
// POST /api/getlessons with level_id answers that level's lessons, with lesson_id that one lesson,
// each with its contents; GET /photojpg/, /thumbjpg/ and /sound/ serve the lessons' files.
// Usage: LessonService <loopback address> <port>
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
string data = Path.Combine(AppContext.BaseDirectory, "data");
var lessons = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "lessons.json")))["lessons"].AsArray();

app.MapPost("/api/getlessons", async (HttpRequest request) =>
{
    var form = request.HasFormContentType ? await request.ReadFormAsync() : null;
    string level = form?["level_id"], lesson = form?["lesson_id"];
    var found = lessons.Where(l => (level != null && (string)l["level_id"] == level) || (lesson != null && (string)l["id"] == lesson));
    return Results.Text(new JsonObject { ["lessons"] = new JsonArray(found.Select(l => l.DeepClone()).ToArray()) }.ToJsonString(), "application/json");
});

foreach (var folder in new[] { "photojpg", "thumbjpg", "sound" })
{
    app.MapGet("/" + folder + "/{**path}", (string path) =>
    {
        string file = Path.Combine(data, "files", path);
        return File.Exists(file) ? Results.File(file) : Results.NotFound();
    });
}

app.Run("http://" + args[0] + ":" + args[1]);
