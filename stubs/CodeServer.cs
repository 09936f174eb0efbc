// Stand-in for the game's code server that ManagerQR asks: an HTTP listener on 127.0.0.1 that knows a few codes.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class CodeServer : IDisposable
{
    private readonly HashSet<string> _codes;
    private readonly HttpListener _listener = new HttpListener();

    public string Url { get; private set; }

    public CodeServer(params string[] codes)
    {
        _codes = new HashSet<string>(codes);
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _listener.Start();
        Url = "http://127.0.0.1:" + port + "/?code=";
        Thread thread = new Thread(Serve);
        thread.IsBackground = true;
        thread.Start();
    }

    private void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string code = context.Request.QueryString["code"];
            string body = code != null && _codes.Contains(code) ? "{\"result\":\"ok\"}" : "{\"result\":\"error\"}";
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        _listener.Close();
    }
}
