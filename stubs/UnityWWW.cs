// Stand-in for the Unity engine's WWW and WWWForm, written for this project from the scripts' calls;
// it is not Unity's code. Requests are real: a new HttpClient for each one, so a proxy set before
// (http_proxy, HttpClient.DefaultProxy) applies; file:// URLs read the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine;

public class WWWForm
{
    internal List<KeyValuePair<string, string>> fields = new();

    public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
}

/// <summary>Starts at once; `yield return www` in a coroutine waits until isDone.</summary>
public class WWW : IDisposable
{
    class Result
    {
        public byte[] bytes;
        public string error;
    }

    readonly string url;
    volatile Result result;

    public WWW(string url) : this(url, null) { }

    /// <summary>Runs on a thread of its own, so a busy thread pool cannot hold it up.</summary>
    public WWW(string url, WWWForm form)
    {
        this.url = url;
        new Thread(() => result = Fetch(url, form)) { IsBackground = true }.Start();
    }

    static Result Fetch(string url, WWWForm form)
    {
        try
        {
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                return new Result { bytes = File.ReadAllBytes(new Uri(url).LocalPath) };
            using HttpClient client = new HttpClient();
            using HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
            using HttpResponseMessage response = client.Send(request);
            MemoryStream body = new MemoryStream();
            response.Content.ReadAsStream().CopyTo(body);
            return new Result
            {
                bytes = body.ToArray(),
                error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase
            };
        }
        catch (HttpRequestException e) when (e.HttpRequestError == HttpRequestError.NameResolutionError)
        {
            return new Result { error = "Could not resolve host: " + new Uri(url).Host };
        }
        catch (Exception e)
        {
            return new Result { error = e.Message };
        }
    }

    public bool isDone => result != null;

    /// <summary>Null on success.</summary>
    public string error => result?.error;

    public byte[] bytes => result?.bytes ?? new byte[0];

    public string text
    {
        get { using (StreamReader r = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true)) return r.ReadToEnd(); }
    }

    /// <summary>Reads a PCM WAV's header; null if the data is not a WAV.</summary>
    public AudioClip GetAudioClip(bool threeD)
    {
        byte[] b = bytes;
        if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
            return null;
        int channels = 0, frequency = 0, blockAlign = 0, samples = 0;
        for (int p = 12; p + 8 <= b.Length;)
        {
            string id = Encoding.ASCII.GetString(b, p, 4);
            int size = BitConverter.ToInt32(b, p + 4);
            if (id == "fmt " && p + 24 <= b.Length)
            {
                channels = BitConverter.ToUInt16(b, p + 10);
                frequency = BitConverter.ToInt32(b, p + 12);
                blockAlign = BitConverter.ToUInt16(b, p + 20);
            }
            else if (id == "data")
            {
                samples = blockAlign > 0 ? size / blockAlign : 0;
                break;
            }
            p += 8 + size + (size & 1);
        }
        if (channels == 0) return null;
        return AudioClip.Create(Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath), samples, channels, frequency, false);
    }

    public void Dispose() { }
}
