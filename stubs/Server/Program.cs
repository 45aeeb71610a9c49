// Stand-in for the game's server and its log server, which are not rebuilt: one HttpListener on
// 127.0.0.1, port from the first argument. Users are kept in memory by weibo id:
//   /search?weiboId=..   {"r":"0","data":-1} for an unknown weibo id, else {"r":"0","data":{"_id":..}}
//   /update?userId=..&weiboId=..&name=..&profileUrl=..   stores the user (a new _id when userId is empty)
//   /log/receiveArray    prints the posted JSON array and answers {"success":true}
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class Program
{
	private static readonly Dictionary<string, Dictionary<string, string>> users = new Dictionary<string, Dictionary<string, string>>();

	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("[server] listening on 127.0.0.1:" + port);
		Thread thread = new Thread(() => {
			while (listener.IsListening) {
				try {
					Serve(listener.GetContext());
				} catch (HttpListenerException) {
					return;
				} catch (ObjectDisposedException) {
					return;
				}
			}
		});
		thread.IsBackground = true;
		thread.Start();
		return listener;
	}

	private static void Serve(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
		Console.WriteLine("[server] " + request.HttpMethod + " " + request.Url.PathAndQuery + " " + body);
		object answer;
		lock (users) {
			switch (request.Url.AbsolutePath) {
			case "/log/receiveArray":
				answer = new Dictionary<string, object> { { "success", true } };
				break;
			case "/search":
				Dictionary<string, string> found;
				answer = Result(users.TryGetValue(request.QueryString["weiboId"] ?? "", out found) ? found : (object)(-1));
				break;
			case "/update":
				string id = request.QueryString["userId"];
				Dictionary<string, string> user = new Dictionary<string, string> {
					{ "_id", string.IsNullOrEmpty(id) ? "user" + (users.Count + 1) : id },
					{ "weiboId", request.QueryString["weiboId"] },
					{ "name", request.QueryString["name"] },
					{ "profileUrl", request.QueryString["profileUrl"] },
				};
				users[user["weiboId"] ?? ""] = user;
				answer = Result(user);
				break;
			default:
				context.Response.StatusCode = 404;
				answer = new Dictionary<string, object> { { "r", "1" } };
				break;
			}
		}
		byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
		context.Response.ContentType = "application/json";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	private static Dictionary<string, object> Result(object data)
	{
		return new Dictionary<string, object> { { "r", "0" }, { "data", data } };
	}
}
