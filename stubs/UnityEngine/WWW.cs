// Stand-in for the Unity engine: WWW and WWWForm do real HTTP with HttpClient; the request runs in the background and isDone turns true when it ends.
using System;
using System.Collections;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWWForm
	{
		private StringBuilder m_data = new StringBuilder();

		public void AddField(string p_fieldName, string p_value)
		{
			if (m_data.Length > 0)
			{
				m_data.Append('&');
			}
			m_data.Append(Uri.EscapeDataString(p_fieldName)).Append('=').Append(Uri.EscapeDataString(p_value));
		}

		public void AddField(string p_fieldName, int p_value)
		{
			AddField(p_fieldName, p_value.ToString());
		}

		/// <summary>The fields URL-encoded, as a form post sends them.</summary>
		public byte[] data { get { return Encoding.UTF8.GetBytes(m_data.ToString()); } }

		public Hashtable headers
		{
			get
			{
				Hashtable headers = new Hashtable();
				headers["Content-Type"] = "application/x-www-form-urlencoded";
				return headers;
			}
		}
	}

	public class WWW : IDisposable
	{
		private static HttpClient s_client = new HttpClient();

		private CancellationTokenSource m_cancel = new CancellationTokenSource();
		private volatile bool m_isDone;
		private byte[] m_bytes = new byte[0];
		private string m_error;

		public WWW(string p_url) : this(p_url, null, null)
		{
		}

		/// <summary>POST when there is post data, GET otherwise.</summary>
		public WWW(string p_url, byte[] p_postData, Hashtable p_headers)
		{
			send(p_url, p_postData, p_headers);
		}

		private async void send(string p_url, byte[] p_postData, Hashtable p_headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(null == p_postData ? HttpMethod.Get : HttpMethod.Post, p_url);
				if (null != p_postData)
				{
					request.Content = new ByteArrayContent(p_postData);
				}
				if (null != p_headers)
				{
					foreach (DictionaryEntry header in p_headers)
					{
						string key = header.Key.ToString();
						string value = header.Value.ToString();
						if (null != request.Content && key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
						{
							request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(value);
						}
						else
						{
							request.Headers.TryAddWithoutValidation(key, value);
						}
					}
				}
				using (HttpResponseMessage response = await s_client.SendAsync(request, m_cancel.Token))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync(m_cancel.Token);
					if (!response.IsSuccessStatusCode)
					{
						m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				m_error = e.Message;
			}
			m_isDone = true;
		}

		public bool isDone { get { return m_isDone; } }

		/// <summary>Null while the request runs or when it succeeded.</summary>
		public string error { get { return m_isDone ? m_error : null; } }

		public byte[] bytes { get { return m_isDone ? m_bytes : new byte[0]; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public void Dispose()
		{
			m_cancel.Cancel();
		}
	}
}
