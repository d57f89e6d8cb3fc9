/*
 * Runs the game's HTTP client against an HttpListener on a free loopback port, and also checks a
 * few other library helpers. Each test builds requests through HttpClientOperator, then Pump calls
 * the client's Update on the test thread until a callback or notify has recorded its result. The
 * server answers each request on a pool thread and counts /fail and /flaky hits with Interlocked,
 * so tests can check how many tries reached it. Dispose releases any held /hold request before it
 * closes the listener.
 */
#pragma warning disable SYSLIB0011 // the sample save of SerializeFactory uses BinaryFormatter
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using CGUnity;
using UnityEngine;
using Xunit;

/// <summary>
/// The test's own HTTP server on 127.0.0.1: /get echoes the query, /post echoes the form body,
/// /fail answers 500 (counting hits), /flaky answers 500 to every odd hit and echoes method, query
/// and body to the others, /hold answers only when released.
/// </summary>
sealed class LoopbackServer : IDisposable
{
    private readonly HttpListener mListener = new HttpListener();
    /// <summary>
    /// This event stays unset so a /hold request blocks its pool thread. Dispose sets it, so a held
    /// request finishes instead of waiting out its 5 s timeout.
    /// </summary>
    private readonly ManualResetEventSlim mRelease = new ManualResetEventSlim(false);
    public readonly string Url;
    /// <summary>
    /// These are written with Interlocked.Increment from pool threads. Tests read them only after
    /// Pump has returned.
    /// </summary>
    public int FailHits, FlakyHits;

    public LoopbackServer()
    {
        // Binding to port 0 lets the OS pick a free port. The port is read back and released so
        // HttpListener can register it as its prefix.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // HttpListener prefixes must end in '/'. Tests append paths such as "get" directly.
        Url = "http://127.0.0.1:" + port + "/";
        mListener.Prefixes.Add(Url);
        mListener.Start();
        // The thread is a background thread, so a listener left open cannot keep the test process
        // alive.
        new Thread(Serve) { IsBackground = true }.Start();
    }

    private void Serve()
    {
        while (mListener.IsListening)
        {
            HttpListenerContext ctx;
            // GetContext throws once Dispose closes the listener, which ends the loop and the
            // thread.
            try { ctx = mListener.GetContext(); } catch (Exception) { return; }
            // Each request gets its own pool thread, so a /hold request waiting on mRelease does
            // not stop other requests from being answered.
            ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
        }
    }

    private void Answer(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath;
        string body = string.Empty;
        // Url.Query keeps its leading '?', which is why the echo tests expect text starting with
        // "?". Any other path answers 200 with an empty body.
        if (path == "/get") body = ctx.Request.Url.Query;
        else if (path == "/post") body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
        else if (path == "/fail") { Interlocked.Increment(ref FailHits); ctx.Response.StatusCode = 500; }
        else if (path == "/flaky")
        {
            // Odd hits fail, so a request's first try (hit 1) gets 500 and its first retry (hit 2)
            // gets the echo, such as "GET?id=7". The count is shared by the whole server, so each
            // sequential /flaky request has to use exactly two hits.
            if (Interlocked.Increment(ref FlakyHits) % 2 == 1) ctx.Response.StatusCode = 500;
            else body = ctx.Request.HttpMethod + ctx.Request.Url.Query + new StreamReader(ctx.Request.InputStream).ReadToEnd();
        }
        else if (path == "/hold") mRelease.Wait(5000);
        // Writing or closing can throw when the client has already gone away. The exception is
        // dropped so the pool thread's work item does not fault.
        try
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
        catch (Exception) { }
    }

    public void Dispose()
    {
        // The event is set before Close so a pending /hold returns at once.
        mRelease.Set();
        mListener.Close();
    }
}

/// <summary>
/// xUnit builds a new instance for each test, so every test gets its own server and client. Dispose
/// shuts the server down.
/// </summary>
public class HttpClientTests : GameTest
{
    private readonly LoopbackServer mServer = new LoopbackServer();
    private readonly HttpClientOperator mClient = new HttpClientOperator();

    /// <summary>
    /// Records each response as "pIsFinish:pResponseString", for example "True:?q=2". When
    /// LeaveOnResponse is set, it unregisters itself from inside its own callback.
    /// </summary>
    private class Notify : INotifyHttpClient
    {
        public readonly List<string> Responses = new List<string>();
        public HttpClientBase LeaveOnResponse;
        public void OnHttpResponse(HttpRequest request)
        {
            Responses.Add(request.pIsFinish + ":" + request.pResponseString);
            if (LeaveOnResponse != null) LeaveOnResponse.UnregisterNotify(this);
        }
    }

    /// <summary>Ticks the client (as the game does each frame) until the condition holds.</summary>
    private void Pump(Func<bool> until)
    {
        Stopwatch sw = Stopwatch.StartNew();
        // The loop is bounded by 5 s of wall time. The 0.01 passed to Update is a fixed frame
        // step, not the measured elapsed time.
        while (!until() && sw.ElapsedMilliseconds < 5000)
        {
            mClient.Update(0.01f);
            Thread.Sleep(2);
        }
        // The condition is checked once more so a timeout fails here, not at a later assertion on
        // null data.
        Assert.True(until(), "timed out");
    }

    public override void Dispose()
    {
        // The server is disposed first, so no request is still held when the base teardown runs.
        mServer.Dispose();
        base.Dispose();
    }

    [Fact]
    public void GetWithParameters_ReturnsTextToCallback()
    {
        string text = null;
        HttpRequest request = mClient.CreateRequest(mServer.Url + "get");
        request.AddParam("id", 7);
        request.AddParam("name", "abc");
        // '+', '/', '=' and '&' would change the query if they were sent unescaped. Parsing the
        // echo back shows the value arrived intact.
        request.AddParam("token", "a+b/c=&d");
        // A failed request maps to "error", so the Pump condition still becomes true.
        request.pRespone = r => text = r.pIsFinish ? r.pResponseString : "error";
        Assert.True(request.BeginGetRequest());

        Pump(() => text != null);
        // Parameters are expected in the order they were added.
        Assert.StartsWith("?id=7&name=abc&token=", text);
        // A value with reserved characters reaches the server as it was given.
        Assert.Equal("a+b/c=&d", System.Web.HttpUtility.ParseQueryString(text)["token"]);
    }

    [Fact]
    public void RequestWithoutCallback_ReachesRegisteredNotify_OthersDoNot()
    {
        Notify notify = new Notify();
        mClient.RegisterNotify(notify);
        bool own = false;
        // The first request has its own callback and the second has none. Only the second may
        // reach the registered notify, so the expected list holds q=2 alone.
        mClient.BeginGetRequest(mServer.Url + "get?q=1").pRespone = r => own = true;
        mClient.BeginGetRequest(mServer.Url + "get?q=2");

        // Waiting for both responses means a stray notify for q=1 would show up in the assertion.
        Pump(() => own && notify.Responses.Count > 0);
        Assert.Equal(new[] { "True:?q=2" }, notify.Responses);
    }

    [Fact]
    public void NotifyLeavingInItsResponse_NextNotifyStillGetsIt()
    {
        // leaving unregisters itself during the first response, and next must still receive that
        // same response. Removing an entry mid-dispatch must not skip the entry after it.
        Notify leaving = new Notify { LeaveOnResponse = mClient }, next = new Notify();
        mClient.RegisterNotify(leaving);
        mClient.RegisterNotify(next);
        mClient.BeginGetRequest(mServer.Url + "get?q=1");
        Pump(() => leaving.Responses.Count > 0);
        Assert.Equal(new[] { "True:?q=1" }, next.Responses);

        mClient.BeginGetRequest(mServer.Url + "get?q=2");
        Pump(() => next.Responses.Count > 1);
        // leaving holds only the first response, so its removal took effect for the second
        // request.
        Assert.Single(leaving.Responses);
    }

    [Fact]
    public void FailingUrl_RetriesAutoTryTimes_ThenErrs()
    {
        HttpRequest failed = null;
        HttpRequest request = mClient.CreateRequest(mServer.Url + "fail");
        // Two retries after the first try make three hits in all.
        request.pAutoTryTimes = 2;
        request.pRespone = r => { failed = r; Assert.True(r.pIsError); Assert.Contains("500", r.pErrorString); };
        request.BeginGetRequest();

        Pump(() => failed != null);
        Assert.Equal(3, mServer.FailHits);
    }

    [Fact]
    public void FailedFirstTry_IsRetriedAsTheSameGetOrPost()
    {
        List<string> got = new List<string>();
        // GET and then POST share the /flaky counter: hits 1 and 3 fail, hits 2 and 4 echo. Each
        // echo therefore comes from a retry.
        foreach (bool post in new[] { false, true })
        {
            HttpRequest request = mClient.CreateRequest(mServer.Url + "flaky");
            request.AddParam("id", 7);
            request.pAutoTryTimes = 1;
            request.pRespone = r => got.Add(r.pResponseString);
            Assert.True(post ? request.BeginPostRequest() : request.BeginGetRequest());
            Pump(() => got.Count == (post ? 2 : 1));
        }
        // The GET retry still carries its query. The POST retry still sends the form in its body
        // and has no query.
        Assert.Equal(new[] { "GET?id=7", "POSTid=7" }, got);
    }

    [Fact]
    public void Post_SendsItsForm()
    {
        string echoed = null;
        HttpRequest request = mClient.CreateRequest(mServer.Url + "post");
        request.AddParam("user", "ann");
        request.AddParam("score", 42);
        request.pRespone = r => echoed = r.pResponseString;
        Assert.True(request.BeginPostRequest());

        Pump(() => echoed != null);
        // Form fields are sent form-encoded, in the order they were added.
        Assert.Equal("user=ann&score=42", echoed);
    }

    [Fact]
    public void DestroyDuringCallback_WaitsForIt_ThenErrsThePendingRequest()
    {
        var order = new List<string>();
        // /hold stays pending until the server is disposed, so it is still in flight when the
        // second callback destroys the client.
        mClient.BeginGetRequest(mServer.Url + "hold").pRespone = r => order.Add("held:" + r.pIsError);
        mClient.BeginGetRequest(mServer.Url + "get").pRespone = r =>
        {
            mClient.Destroy();
            order.Add("callback done");
        };

        // Both entries are expected as soon as the first appears. Destroy must let the running
        // callback finish before it ends the held request with pIsError set.
        Pump(() => order.Count > 0);
        Assert.Equal(new[] { "callback done", "held:True" }, order);
    }
}

/// <summary>The other library parts of the Google Play folder.</summary>
public class GooglePlayLibraryTests : GameTest
{
    /// <summary>
    /// Serializable lets BinaryFormatter write it, giving a valid stream of the wrong type for the
    /// load to reject.
    /// </summary>
    [Serializable]
    public class OtherObject { public int n = 5; }

    [Fact]
    public void ParamTable_TypedReadsAndDefaults()
    {
        PDTable table = new BillVerifyData("sku", "token").pParam;
        table.SetString("num", "12");
        table.SetString("bad", "abc");
        table.SetInt("neg", -1);

        Assert.Equal(12, table.GetInt("num"));
        Assert.Equal(12f, table.GetFloat("num"));
        // An unparsable string falls back to the given default.
        Assert.Equal(5, table.GetInt("bad", 5));
        // The stored -1 does not fit in a uint, so the default 9 is returned.
        Assert.Equal(9u, table.GetUInt("neg", 9));
        Assert.Equal(0, table.GetInt("missing", 5));
        Assert.Equal(string.Empty, table.GetString("missing", "d"));
        Assert.True(table.GetBool("bad", true));
        // Without an explicit default, an unparsable bool reads as false.
        Assert.False(table.GetBool("bad"));
    }

    [Fact]
    public void SerializeFactory_SavesAndLoadsSample_RefusesAnotherType()
    {
        SerializeFactory factory = SerializeFactory.Instance();
        // Saving has to happen before loading, since the load reads the file the save writes.
        factory.SerializeObject();
        factory.DeSerializeObject();
        MyObject loaded = factory.GetObject();
        Assert.Equal((123, 456, "789"), (loaded.n1, loaded.n2, loaded.str));

        // Overwriting the sample's save file with an OtherObject makes the next load fail on the
        // type.
        string file = Path.Combine(Application.persistentDataPath, "GameData", "DataFile.dat");
        using (FileStream fs = new FileStream(file, FileMode.Create))
            new BinaryFormatter().Serialize(fs, new OtherObject());
        Assert.Throws<SerializationException>(() => factory.DeSerializeObject());
        // A failed load leaves no object, rather than keeping the one loaded earlier.
        Assert.Null(factory.GetObject());
    }

    [Fact]
    public void IdGenerators_CountUpAndGiveFreshStrings()
    {
        UIntIDGenerator gen = new UIntIDGenerator();
        // The generator starts at 1, not 0, and goes up by one per call.
        Assert.Equal(new uint[] { 1, 2, 3 }, new[] { gen.New(), gen.New(), gen.New() });

        string a = UIDRegenerator.GuidTo16String();
        // The result must be lowercase hex only, and two calls must give different strings.
        Assert.Matches("^[0-9a-f]+$", a);
        Assert.NotEqual(a, UIDRegenerator.GuidTo16String());
    }
}
