// Stand-in for the game's stats server (a game's server, not rebuilt), on 127.0.0.1: answers
// data/on_start.php with the reply it was given, the bbls/ calls with OK, and logs each request.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public class StatsServer {
	public string Url;
	public string OnStartReply;
	private HttpListener listener = new HttpListener();

	public StatsServer(string onStartReply){
		OnStartReply = onStartReply;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(Url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	private void Serve(){
		while(true){
			HttpListenerContext context = listener.GetContext();
			string path = context.Request.Url.AbsolutePath;
			Debug.Log("stats " + path + " " + new StreamReader(context.Request.InputStream).ReadToEnd());
			string reply = path == "/data/on_start.php" ? OnStartReply : path.StartsWith("/bbls/") ? "OK" : null;
			context.Response.StatusCode = reply == null ? 404 : 200;
			context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply ?? ""));
			context.Response.Close();
		}
	}
}
