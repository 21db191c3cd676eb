// Stand-in for the provider's web portal (internet_api.php), for the tests only: it is compiled into the
// test project, not into the program. It answers Api's three tasks from the posted form and the accounts
// in accounts.txt (one a line: user password allowed-traffic-MB allowed-time-seconds reason), the file
// that the rasdial stand-in reads. Api reaches it through WebRequest.DefaultWebProxy.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

namespace ElbeVan;

internal sealed class Portal : IDisposable
{
    private readonly HttpListener _listener = new HttpListener();

    private readonly string _accountsFile;

    public string Address { get; }

    public Portal(string accountsFile)
    {
        _accountsFile = accountsFile;
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // A proxied request names the portal's host, so the prefix takes any host.
        _listener.Prefixes.Add($"http://+:{port}/");
        _listener.Start();
        Address = $"http://127.0.0.1:{port}/";
        _ = Serve();
    }

    private async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception ex) when (ex is HttpListenerException or ObjectDisposedException)
            {
                return;
            }
            Answer(context);
        }
    }

    private void Answer(HttpListenerContext context)
    {
        string body;
        using (var reader = new StreamReader(context.Request.InputStream))
            body = reader.ReadToEnd();
        var form = HttpUtility.ParseQueryString(body);
        var account = File.ReadLines(_accountsFile).Select(line => line.Split(' ', 5))
            .FirstOrDefault(fields => fields.Length == 5 && fields[0] == form["username"] && fields[1] == form["p"]);
        var answer = form["task"] switch
        {
            "checkAccount" => account == null ? "0" : "1",
            "getMaxAllowedTrafficAndTime" when account != null =>
                JsonConvert.SerializeObject(new { AllowedTraffic = account[2], AllowedTime = account[3] }),
            "getLastError" when account != null => account[4] == "-" ? string.Empty : account[4],
            _ => null
        };
        var response = context.Response;
        response.StatusCode = answer == null ? (int)HttpStatusCode.BadRequest : (int)HttpStatusCode.OK;
        var bytes = Encoding.UTF8.GetBytes(answer ?? string.Empty);
        response.OutputStream.Write(bytes, 0, bytes.Length);
        response.Close();
    }

    public void Dispose()
    {
        _listener.Close();
    }
}
