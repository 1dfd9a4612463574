// Stand-in for the external sign-in services: plays every provider that the callbacks exchange codes with.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

var app = WebApplication.CreateBuilder(args).Build();
var tokens = new ConcurrentDictionary<string, string>();
string Rnd() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
string Id(string n) => "id-" + n;
string B64(object o) => Convert.ToBase64String(JsonSerializer.SerializeToUtf8Bytes(o)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
string Mail(string n) => n.ToLowerInvariant() + "@example.com";
IResult Err(int code, string err, string desc) => Results.Json(new { error = err, error_description = desc }, statusCode: code);

async Task<IResult> Token(HttpRequest req)
{
	var f = req.HasFormContentType ? await req.ReadFormAsync() : FormCollection.Empty;
	string tw = f["oauth_token"], name = new string[] { f["code"], f["token"], tw }.FirstOrDefault(s => !string.IsNullOrEmpty(s));
	if (name == null) return Err(400, "invalid_request", "code, token or oauth_token is required");
	var twitter = !string.IsNullOrEmpty(tw);
	if (twitter && string.IsNullOrEmpty(f["oauth_verifier"])) return Err(400, "invalid_request", "oauth_verifier is required");
	// Any non-empty code, token or oauth_token is accepted and becomes the user's name, whereas a
	// real provider accepts only codes it issued itself.
	var at = Rnd();
	tokens[at] = name;
	if (twitter)
		return Results.Text($"oauth_token={at}&oauth_token_secret={Rnd()}&user_id={Uri.EscapeDataString(Id(name))}&screen_name={Uri.EscapeDataString(name)}", "application/x-www-form-urlencoded");
	// The id_token is an unsigned JWT with alg none and an empty signature, unlike the signed
	// tokens that real providers issue.
	return Results.Json(new
	{
		access_token = at,
		token_type = "Bearer",
		refresh_token = Rnd(),
		expires_in = 3600,
		scope = "openid email profile",
		id_token = B64(new { alg = "none", typ = "JWT" }) + "." + B64(new { sub = Id(name), email = Mail(name) }) + "."
	});
}
app.MapPost("/{provider}/token", Token);
app.MapPost("/{provider}/access_token", Token);

app.MapGet("/{provider}/userinfo", (HttpRequest req) =>
{
	string h = req.Headers.Authorization, t = h != null && h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? h[7..].Trim() : req.Query["access_token"];
	if (string.IsNullOrEmpty(t) || !tokens.TryGetValue(t, out var n)) return Err(401, "invalid_token", "the access token is missing or unknown");
	var id = Id(n);
	var given = char.ToUpperInvariant(n[0]) + n[1..];
	return Results.Json(new
	{
		sub = id,
		id,
		openid = id,
		guid = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(n))),
		email = Mail(n),
		given_name = given,
		family_name = "Example",
		name = given + " Example"
	});
});

app.Run();
