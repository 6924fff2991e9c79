// Stand-in for the vendor's web services (update server, licence service, error collection,
// web-mail gateway, licence web app of url.dat). Start:
//   dotnet WebService.dll --urls http://127.0.0.1:8099 --data <folder>
// It answers from files in <folder> and writes what it receives to <folder>/received/<art>/.
// The licence check and every licence part always refuse.
//
// Endpoint                        caller (file:line at the first commit)            answer
// GET  /checkupdate.php?id&app    Core UpdateFactory.GetCurrentWebVersion (literal   first line of download/www/version.txt
//                                 UpdateFactory.cs:20; setting UrlUpdate unused)     (the version EvdaNo upload published), else ""
// GET  /checklizenz.php?key&id&app&version&pc[&reset=1]                              JSON IsExist=false (licence unknown) -> refused;
//                                 Core License.CheckLizenzOnline (literal License.cs:22)   recorded in received/lizenz
// POST /aktivierung.php data,version   License.SendActivationData (setting          403, recorded in received/aktivierung
//                                 UrlAktivierung, InitialPrimeOffertenRechnungen.cs:1107)
// POST /errorsend.php data,key,app,version,os   ExceptionForm._sendErrorData (setting UrlError,
//      /produkte-error.php        InitialPrimeOffertenRechnungen.cs:1101; fallback literal ExceptionForm.cs:362)
//                                                                                    "OK", recorded in received/fehler
// POST /webmail.php               MailFactory.WebMailFileUpload (multipart file) and SendWebMail
//                                 (id,email,name,subject,text,from[,file]); its URL is hidden in a
//                                 ciphertext (MailFactory.cs:129,138)                "OK", recorded in received/webmail
// GET  /setcloudmigriert.php?key  SettingsFactory.SetExportiertAndMigriert (literal  403 (licence record), recorded in received/lizenz
//                                 SettingsFactory.cs:587)
// GET  /createlizenz.php?...      url.dat CreateLizenz, RechnungRepository.MakeLizences (browser)   403, recorded in received/lizenz
// GET  /wartungskey.php?email...  url.dat WartungsKey, RechnungRepository.MakeLizences (WebClient.Get)  403 (no key), recorded
// GET  /configcloud.php?...&email&cloud...  url.dat ConfigCloud, CloudForm (browser)  "OK", recorded in received/cloudconfig
// GET  /download/www/version.txt, /download/www/MelnoVik.zip   EvdaNo install        files of download/ (the FTP server's
//                                 (UpdateDelivery DownloadBaseUrl)                   upload folder, so what EvdaNo upload put there)
// GET  /en/updates/EvdaNo.zip     EvdaNo DotNetInstaller (.NET installer) and the     en/updates/EvdaNo.zip if present, else 404
//                                 manual-update link of FormMain
// GET  /Fernwartung.exe           SupportForm remote-maintenance download (literal   Fernwartung.exe if present, else 404
//                                 SupportForm.cs:86)
// Any other GET is a file of <folder> (received/ excepted) or 404.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

var app = WebApplication.CreateBuilder(args).Build();
var data = Path.GetFullPath(app.Configuration["data"] ?? "data");
var nr = 0;

async Task Aufzeichnen(HttpContext c, string art)
{
    var dir = Path.Combine(data, "received", art);
    Directory.CreateDirectory(dir);
    var text = new StringBuilder($"{c.Request.Method} {c.Request.Path}{c.Request.QueryString}\n");
    if (c.Request.HasFormContentType)
    {
        var form = await c.Request.ReadFormAsync();
        foreach (var f in form)
        {
            text.Append($"{f.Key}={f.Value}\n");
            if (f.Key == "data")
            {
                try { text.Append("data dekodiert=" + Encoding.UTF8.GetString(Convert.FromBase64String(f.Value.ToString())) + "\n"); }
                catch (FormatException) { }
            }
        }
        foreach (var datei in form.Files)
        {
            var ziel = Path.Combine(dir, Path.GetFileName(datei.FileName));
            using (var s = File.Create(ziel)) await datei.CopyToAsync(s);
            text.Append($"Datei {datei.Name}={ziel}\n");
        }
    }
    var name = $"{DateTime.Now:yyyyMMdd-HHmmss-fff}-{System.Threading.Interlocked.Increment(ref nr)}.txt";
    await File.WriteAllTextAsync(Path.Combine(dir, name), text.ToString());
}

RequestDelegate Antwort(string art, int status, string body) => async c =>
{
    await Aufzeichnen(c, art);
    c.Response.StatusCode = status;
    await c.Response.WriteAsync(body);
};

app.MapGet("/checkupdate.php", () =>
{
    var datei = Path.Combine(data, "download", "www", "version.txt");
    return File.Exists(datei) ? File.ReadLines(datei).FirstOrDefault() ?? "" : "";
});
app.MapGet("/checklizenz.php", async c =>
{
    await Aufzeichnen(c, "lizenz");
    await c.Response.WriteAsJsonAsync(new
    {
        IsExist = false, IsGesperrt = false, GesperrtGrund = "", IsLastLizenz = true, NewLizenz = "", IsCloud = false,
        IsExport = false, IsMigriert = false, ValidMaschine = false, LizChangeCount = 0, LastPC = ""
    }, new JsonSerializerOptions());
});
app.MapPost("/aktivierung.php", Antwort("aktivierung", 403, "Aktivierung abgelehnt"));
app.MapPost("/errorsend.php", Antwort("fehler", 200, "OK"));
app.MapPost("/produkte-error.php", Antwort("fehler", 200, "OK"));
app.MapPost("/webmail.php", Antwort("webmail", 200, "OK"));
app.MapGet("/setcloudmigriert.php", Antwort("lizenz", 403, ""));
app.MapGet("/createlizenz.php", Antwort("lizenz", 403, "Lizenz wird nicht erstellt"));
app.MapGet("/wartungskey.php", Antwort("lizenz", 403, ""));
app.MapGet("/configcloud.php", Antwort("cloudconfig", 200, "OK"));

// EvdaNo asks for ".../download/www/version.txt"; empty path parts are dropped
app.MapFallback("{**pfad}", async c =>
{
    var teile = (c.Request.Path.Value ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
    var datei = Path.Combine(data, Path.Combine(teile));
    if (!HttpMethods.IsGet(c.Request.Method) || teile.Length == 0 || teile.Contains("..") || teile[0] == "received" || !File.Exists(datei))
    {
        c.Response.StatusCode = 404;
        return;
    }
    await c.Response.SendFileAsync(datei);
});

app.Run();
