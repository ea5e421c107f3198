// Stand-in for the MIS server: serves the users and companies of data.json
using System.Text;
using System.Text.Json.Nodes;

var data = JsonNode.Parse(File.ReadAllText(AppContext.BaseDirectory + "data.json"));
var app = WebApplication.Create(args);

bool Authorized(HttpRequest request) => data["Users"].AsArray().Any(user => request.Headers.Authorization == "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{user["Username"]}:{user["Password"]}")));

app.MapGet("/api/auth", (HttpRequest request) => Authorized(request) ? Results.Ok() : Results.Unauthorized());
app.MapGet("/api/companies", (HttpRequest request, DateTime date) => Authorized(request)
	? Results.Json(data["Companies"].AsArray().Where(company => company["UploadPeriode"].GetValue<DateTime>().ToString("yyyyMM") == date.ToString("yyyyMM")))
	: Results.Unauthorized());
app.Run();
