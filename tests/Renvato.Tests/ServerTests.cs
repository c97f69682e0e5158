using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Microsoft.FSharp.Core;
using Newtonsoft.Json.Linq;
using Renvato;
using Xunit;

namespace Renvato.Tests;

/// <summary>
/// --server as the front end starts it: its own process, a key and the pid of a live parent,
/// asked over loopback. The routes are hidden strings, so their paths are tokens.
/// </summary>
[Collection("cli")]
public class ServerTests
{
    private const string Key = "test-key";
    private static readonly string Api = "http://127.0.0.1:" + ServerCommand.port + StringCache.abe(-388429042);
    private readonly HttpClient http = new HttpClient();

    private HttpResponseMessage Send(HttpMethod method, string path, string body = null, bool withKey = true)
    {
        var request = new HttpRequestMessage(method, Api + path);
        if (withKey) request.Headers.TryAddWithoutValidation("Authorization", Key);
        if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
        return http.Send(request);
    }

    private static string Text(HttpResponseMessage response) => response.Content.ReadAsStringAsync().Result;

    private static Process Start(string file, string arguments, string dataHome)
    {
        // Standard output is redirected and read asynchronously, so a full pipe cannot block the
        // child.
        var info = new ProcessStartInfo(file, arguments) { RedirectStandardOutput = true };
        // The child gets the same data folder, so it opens the database where the result below is
        // saved.
        info.Environment["XDG_DATA_HOME"] = dataHome;
        var process = Process.Start(info);
        process.BeginOutputReadLine();
        return process;
    }

    [Fact]
    public void EveryRouteAnswersAndTheServerStopsWithItsParent()
    {
        var dataHome = Directory.CreateTempSubdirectory("renvato-server").FullName;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        var id = Guid.NewGuid();
        // Saved before the server starts, so the by-id routes have a result to find.
        ResultData.save(new Result(id, DateTime.Now, "sum", false, "cli", null, "Renvato", 7,
            new TestTypes.GroupResults(1, 1, 0, 0, 0), new TestTypes.SubResult[0], SystemInfo.get()), new RenvatoDbContext());

        // A long sleep serves as the live parent. Killing it later must make the server exit.
        var parent = Process.Start("sleep", "600");
        var server = Start("dotnet", $"\"{typeof(Program).Assembly.Location}\" --server {Key} {parent.Id}", dataHome);
        try
        {
            var state = StringCache.abe(-388417672);
            // There are up to 100 tries 200 ms apart, about 20 s for the server to come up. Ping
            // counts a refused connection as not ready.
            for (var i = 0; i < 100 && !Ping(state); i++) Thread.Sleep(200);

            // Without the key the route answers 401.
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Get, state, withKey: false).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, "/no-such-route").StatusCode);

            // A cpu run, followed through the state until its result is there.
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Post, state, "{\"testGroup\":\"Cpu\",\"shouldSubmit\":false}").StatusCode);
            JToken result = null;
            // There are up to 300 polls a second apart, about 5 minutes. A missing result and a
            // JSON null both count as not yet done.
            for (var i = 0; i < 300 && (result == null || result.Type == JTokenType.Null); i++)
            {
                Thread.Sleep(1000);
                result = JObject.Parse(Text(Send(HttpMethod.Get, state)))["result"];
            }
            Assert.True((int)result["groupResults"]["cpuScore"] > 0);

            // This path serves both the GET and the DELETE below.
            var byId = StringCache.abe(-388428858) + "/" + id;
            Assert.Contains(id.ToString(), Text(Send(HttpMethod.Get, byId)));
            // The body repeats the id that is already in the path.
            var notes = Send(new HttpMethod("PATCH"), StringCache.abe(-388428841) + "/" + id, $"{{\"suiteId\":\"{id}\",\"notes\":\"fast\"}}");
            Assert.Contains("fast", Text(notes));
            var xlsx = Path.Combine(dataHome, "export.xlsx");
            // The sheet's name is a hidden string, which the workbook refuses: the code's own error,
            // a failure of the export itself, not of its well-formed request.
            var export = Send(HttpMethod.Post, StringCache.abe(-388417854), $"{{\"path\":\"{xlsx}\"}}");
            Assert.Equal(HttpStatusCode.InternalServerError, export.StatusCode);
            Assert.Contains(StringCache.abe(-388424990), Text(export));
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, byId).StatusCode);
            // After the delete, the same path answers 404.
            Assert.Equal(HttpStatusCode.NotFound, Send(HttpMethod.Get, byId).StatusCode);

            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Post, StringCache.abe(-388418041), "{\"testGroup\":\"Cpu\"}").StatusCode);
            Assert.Contains("error", Text(Send(HttpMethod.Post, StringCache.abe(-388418031), "{\"resolution\":\"Day\",\"days\":1}")));
            // The cron line is a hidden string, which crontab refuses: a failure of the scheduling.
            Assert.Equal(HttpStatusCode.InternalServerError, Send(HttpMethod.Post, StringCache.abe(-388418012), "{\"interval\":7}").StatusCode);
            Assert.Equal(HttpStatusCode.OK, Send(HttpMethod.Delete, StringCache.abe(-388418012), $"{{\"suiteId\":\"{id}\"}}").StatusCode);

            parent.Kill();
            // The server must exit within 10 s of its parent ending.
            Assert.True(server.WaitForExit(10000));
        }
        finally
        {
            // Both processes are killed even when an assert fails. Kill(true) also ends any
            // processes the server started.
            if (!parent.HasExited) parent.Kill();
            if (!server.HasExited) server.Kill(true);
        }
    }

    [Fact]
    public void AServerWhoseParentHasEndedStopsWithExitCodeOne()
    {
        // "true" exits at once, so the pid passed below names a process that has already ended.
        var parent = Process.Start("true");
        parent.WaitForExit();
        var server = Start("dotnet", $"\"{typeof(Program).Assembly.Location}\" --server {Key} {parent.Id}", Directory.CreateTempSubdirectory().FullName);
        Assert.True(server.WaitForExit(30000));
        // The server must end on its own within 30 s, with exit code 1.
        Assert.Equal(1, server.ExitCode);
    }

    private bool Ping(string state)
    {
        try { return Send(HttpMethod.Get, state).IsSuccessStatusCode; }
        catch (HttpRequestException) { return false; }
    }
}
