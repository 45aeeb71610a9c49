// Stand-in for Unity's WWW HTTP class: does the request for real with HttpClient, in the background;
// a coroutine that yields it resumes once it is done. error is null on success.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task task;
		private string err;
		private byte[] body = new byte[0];

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			task = Fetch(url, postData, headers);
		}

		private async Task Fetch(string url, byte[] postData, Hashtable headers)
		{
			try {
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null) {
					request.Content = new ByteArrayContent(postData);
					foreach (DictionaryEntry h in headers) request.Content.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
				}
				HttpResponseMessage response = await client.SendAsync(request);
				body = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				err = e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { task.Wait(); return err; } }
		public byte[] bytes { get { task.Wait(); return body; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}
}
