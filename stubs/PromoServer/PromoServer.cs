// Stand-in for the promotion settings server that GetLink reads from mainServerUrl: a loopback HTTP
// server on 127.0.0.1 that serves a plist with the keys GetLink stores, and a blank placeholder
// image at every image link the plist lists. The example and the tests start it and point
// mainServerUrl at SettingsUrl.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class PromoServer : IDisposable
{
    static readonly byte[] blankImage = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "blank.png"));
    readonly HttpListener listener = new HttpListener();

    /// <summary>The paths asked for, in order.</summary>
    public readonly System.Collections.Concurrent.ConcurrentQueue<string> Requests = new System.Collections.Concurrent.ConcurrentQueue<string>();

    /// <summary>The settings the plist carries, in order; a caller may change them before a request.</summary>
    public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

    public string Url { get; }
    public string SettingsUrl { get { return Url + "config/Android.plist"; } }

    public PromoServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        Settings["SwapBanners"] = "NO";
        Settings["CanshowPromotionIcons"] = "YES";
        Settings["CanShowPromotionBanner"] = "YES";
        foreach (string banner in new[] { "PortraitBottomBanner", "PortraitDialgueBanner", "LandScapeBanner" })
        {
            for (int i = 1; i <= 2; i++)
            {
                Settings[banner + i + "ImageUrl"] = Url + "images/" + banner + i + ".png";
            }
        }
        for (int i = 1; i <= 2; i++)
        {
            Settings["Banner" + i + "StoreUrl"] = Url + "store/banner" + i;
        }
        for (int i = 1; i <= 7; i++)
        {
            Settings["Image" + i + "Url"] = Url + "images/Image" + i + ".png";
            Settings["Dialog" + i + "BannerImageUrl"] = Url + "images/Dialog" + i + ".png";
            Settings["Dialog" + i + "BannerStoreUrl"] = Url + "store/game" + i;
        }
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string path = context.Request.Url.AbsolutePath;
            Requests.Enqueue(path);
            byte[] body = path == "/config/Android.plist" ? Encoding.UTF8.GetBytes(Plist())
                : path.StartsWith("/images/") ? blankImage : null;
            context.Response.StatusCode = body == null ? 404 : 200;
            if (body != null)
            {
                await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
            }
            context.Response.Close();
        }
    }

    string Plist()
    {
        return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\">\n<dict>\n"
            + string.Concat(Settings.Select(p => "\t<key>" + p.Key + "</key>\n\t<string>" + WebUtility.HtmlEncode(p.Value) + "</string>\n"))
            + "</dict>\n</plist>\n";
    }

    public void Dispose()
    {
        listener.Close();
    }
}
