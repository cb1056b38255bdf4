// The language list, the info pages and the version check, the latter against a loopback proxy.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LocalizationPC;
using UnityEngine;
using Xunit;

public class ScreensTests : GameTest
{
    /// <summary>
    /// Folder value that the tests assign before loading a scene, so that the drawn text comes from
    /// the English localization files.
    /// </summary>
    const string English = "Additional data/Localization/English/";
    /// <summary>
    /// Absolute URL that the loopback server compares against the request target when it decides
    /// whether to keep a posted body as a report.
    /// </summary>
    const string ReportUrl = "http://reports.example/Unity/Cinema/CurrentBundleVersion/errorReport.php";

    /// <summary>A loopback server as every HttpClient's proxy: answers each request alike and keeps the posted bodies.</summary>
    sealed class Proxy : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port; the constructor reads the actual port back
        /// after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the previous
        /// default proxy before it is replaced; Dispose puts it back.
        /// </summary>
        readonly IWebProxy saved = HttpClient.DefaultProxy;
        /// <summary>
        /// Concurrent because the accept loop adds reports on a pool thread while the test thread
        /// reads the count.
        /// </summary>
        public readonly ConcurrentQueue<string> Reports = new ConcurrentQueue<string>();

        public Proxy(int status, string body)
        {
            listener.Start();
            // Every HttpClient created after this line sends its requests to the loopback listener
            // instead of the real host.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Task.Run(() =>
            {
                // Stopping the listener in Dispose makes the blocking accept throw, which is how
                // this loop ends; the empty catch lets that end it quietly.
                try
                {
                    while (true)
                        Answer(listener.AcceptTcpClient(), status, body);
                }
                catch (Exception) { }
            });
        }

        void Answer(TcpClient client, int status, string body)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string url = reader.ReadLine().Split(' ')[1], line;
                int length = 0;
                // Headers end at the first empty line; Substring(15) drops "Content-Length:", and
                // int.Parse accepts the leading space that remains.
                while ((line = reader.ReadLine()) != "")
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(line.Substring(15));
                // The reader is ASCII, so for an ASCII form body one char is one byte and
                // Content-Length counts the chars to read.
                char[] content = new char[length];
                reader.ReadBlock(content, 0, length);
                if (url == ReportUrl)
                    Reports.Enqueue(WebUtility.UrlDecode(new string(content)));
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                // Connection: close matches the using block, which closes the socket after one
                // reply; each request therefore gets its own connection and the same status and
                // body.
                stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n"));
                stream.Write(bytes);
            }
        }

        public void Dispose()
        {
            listener.Stop();
            HttpClient.DefaultProxy = saved;
        }
    }

    static bool Button(string text)
    {
        // Matches the exact button caption among the controls drawn in the last frame.
        return Engine.Drawn.Any(c => c.Kind == "Button" && c.Text == text);
    }

    static float Top(string button)
    {
        // Vertical position of the first button with this caption; First throws when it is not
        // drawn.
        return Engine.Drawn.First(c => c.Kind == "Button" && c.Text == button).Rect.y;
    }

    /// <summary>The URLs that the commands open.</summary>
    static List<string> Opened(params string[] commands)
    {
        List<string> urls = new List<string>();
        Application.LogCallback log = (condition, stackTrace, type) =>
        {
            // Substring(9) strips the "OpenURL: " prefix and keeps only the URL.
            if (condition.StartsWith("OpenURL: ")) urls.Add(condition.Substring(9));
        };
        Application.logMessageReceived += log;
        Do(commands);
        // The handler is removed so that later tests do not collect into this list.
        Application.logMessageReceived -= log;
        return urls;
    }

    [Fact]
    public void ChoosingRussianSetsBothFoldersOpensInfoAndKeepsTheListScrolled()
    {
        const string key = "LocalizationPC.GUIClass=scrollOffset", russian = "Additional data/Localization/Русский/";
        // Both static folders start at English, so the later asserts show that the click changed
        // each of them.
        LoadAndPlaySound.LanguargeFolder = ReadFromXMLToDictionary.LanguargeFolder = English;
        // A screen only 60 px high, so the language list can scroll.
        Screen.SetResolution(800, 60, false);
        Engine.LoadScene("language");
        Until(() => Button("Русский"));
        Assert.Equal(new[] { "English", "Русский" }, Engine.Drawn.Where(c => c.Kind == "Button").Select(c => c.Text));
        float top = Top("Русский");
        Do("wheel -1");
        // One wheel step of -1 moves the list up by 10 px.
        Assert.Equal(top - 10, Top("Русский"));
        // The default 99 comes back, which shows that scrolling alone saves no offset; the click
        // below stores the -10.
        Assert.Equal(99, PlayerPrefs.GetInt(key, 99));

        Do("click Русский");
        Frames(1);
        Assert.Equal(-10, PlayerPrefs.GetInt(key, 99));
        Assert.Equal(russian, ReadFromXMLToDictionary.LanguargeFolder);
        Assert.Equal(russian, LoadAndPlaySound.LanguargeFolder);
        Assert.Equal("Info", Application.loadedLevelName);
        Assert.True(Drawn("Нашли ошибку?"));

        Engine.LoadScene("language");
        Until(() => Button("Русский"));
        // The offset saved by the click is restored when the list is loaded again.
        Assert.Equal(top - 10, Top("Русский"));
        Do("wheel -1", "wheel -1", "wheel -1");
        Rect last = Engine.Drawn.First(c => c.Kind == "Button" && c.Text == "Русский").Rect;
        // After three more steps down, the last button's bottom edge still lies within the screen,
        // so scrolling stops at the end of the list.
        Assert.True(last.y + last.height <= Screen.height);
    }

    [Fact]
    public void InfoPagesCountUpAndWrapWithSocialLinksOnPagesThreeAndFour()
    {
        using Proxy server = new Proxy(200, "1.0");
        // Set before loading, so the Info texts are English.
        ReadFromXMLToDictionary.LanguargeFolder = English;
        Engine.LoadScene("Info");
        Frames(1);
        Assert.True(Drawn("Found an error? Write to us"));
        List<string> opened = new List<string>();
        for (int page = 1; page <= 7; page++)
        {
            // Every page shows its number out of 7 on the More button, and only pages 3 and 4 add
            // a social link.
            Assert.True(Button("More " + page + "/7"));
            Assert.Equal(page == 3, Button("Blog"));
            Assert.Equal(page == 4, Button("YouTube channel"));
            // On the other pages a single frame is run, so any URL opened without a click would
            // appear in the list.
            opened.AddRange(Opened(page == 3 ? "click Blog" : page == 4 ? "click YouTube channel" : "frames 1"));
            Do("click More " + page + "/7");
        }
        Assert.Equal(new[] { "http://studio-site.example/blog", "http://studio-site.example/channel" }, opened);
        // Clicking More on page 7 wraps back to page 1 and the first text.
        Assert.True(Button("More 1/7"));
        Assert.True(Drawn("Found an error? Write to us"));

        bool quit = false;
        // Escape is expected to raise the quitting event.
        Application.quitting += () => quit = true;
        Do("key Escape");
        Assert.True(quit);
        Do("click PLAY");
        Assert.Equal("bundleVersionChecker", Application.loadedLevelName);
    }

    static Proxy CheckVersion(int status, string version)
    {
        // The proxy exists before the scene loads, so the first version request already goes to
        // it; the caller disposes it.
        Proxy server = new Proxy(status, version);
        ReadFromXMLToDictionary.LanguargeFolder = English;
        Engine.LoadScene("bundleVersionChecker");
        return server;
    }

    /// <summary>Lets a repeated report, if any, arrive too.</summary>
    static void Settle()
    {
        // About ten frames with 10 ms pauses, so that a second report has time to reach the server
        // before the count is checked.
        for (int i = 0; i < 10; i++)
        {
            Engine.RunFrame();
            Thread.Sleep(10);
        }
    }

    [Theory]
    [InlineData("1.0\n", 0)]
    [InlineData("0.9", 1)]
    public void SameOrOlderVersionOnTheServerLetsThePlayerInAndReportsAnOlderOne(string version, int reports)
    {
        using Proxy server = CheckVersion(200, version);
        Until(() => Drawn("You have the latest version.") && server.Reports.Count == reports);
        Settle();
        Assert.Equal(reports, server.Reports.Count);
        // Every report is expected to end with the installed version, 1.0.
        Assert.All(server.Reports, report => Assert.EndsWith(": 1.0", report));
        Do("click Enter game");
        Assert.Equal("character_settings", Application.loadedLevelName);
    }

    [Fact]
    public void NewerVersionOnTheServerAsksToUpdate()
    {
        using Proxy server = CheckVersion(200, "1.1");
        Until(() => Drawn("You have an old version. Please update the game."));
        // Update is expected to open exactly one store link.
        Assert.Equal(new[] { "market://details?id=com.ElnoZa.Cinema" }, Opened("click Update"));
        Do("click Later");
        Assert.Equal("character_settings", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(200, "1.x", "BVA3")]
    [InlineData(200, "abc", "BVA1")]
    [InlineData(200, "x.1", "BVA2")]
    [InlineData(500, "", "(error without code: ")]
    public void BadVersionOrFailingServerShowsTheErrorAndPostsIt(int status, string version, string code)
    {
        using Proxy server = CheckVersion(status, version);
        Until(() => Drawn("The version check failed with the codes: " + code) && server.Reports.Any(report => report.StartsWith("text=" + code)));
        Settle();
        // Exactly one report starts with the code, which the Settle call before it makes likely to
        // be a final count.
        Assert.Single(server.Reports, report => report.StartsWith("text=" + code));
        Assert.True(Button("Enter game"));
    }

    [Fact]
    public void WithoutInternetTheCheckLetsThePlayerIn()
    {
        IWebProxy saved = HttpClient.DefaultProxy;
        // An empty WebProxy replaces the default, so no request reaches the loopback server; the
        // finally restores the previous default for other tests.
        HttpClient.DefaultProxy = new WebProxy();
        try
        {
            ReadFromXMLToDictionary.LanguargeFolder = English;
            Engine.LoadScene("bundleVersionChecker");
            Until(() => Drawn("Can't check for a new version: the internet is off.") && Button("Enter game"));
        }
        finally
        {
            HttpClient.DefaultProxy = saved;
        }
    }
}
