// Stand-in for UniRx's ObservableWWW: real HTTP requests through one HttpClient, answers delivered
// on the engine's main thread (Engine.Post), counted in Engine.Pending while outstanding.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using UnityEngine;

namespace UniRx {

	public static class ObservableWWW {
		static readonly HttpClient client = new HttpClient();

		public static IObservable<string> Get(string url) {
			return request(() => new HttpRequestMessage(HttpMethod.Get, url));
		}

		public static IObservable<string> Post(string url, WWWForm form) {
			return request(() => {
				HttpRequestMessage msg = new HttpRequestMessage(HttpMethod.Post, url);
				msg.Content = new ByteArrayContent(form.data);
				// The type is fixed here and form.headers is ignored; Unity sends the form's own
				// headers, which name multipart once it holds binary fields.
				msg.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				return msg;
			});
		}

		// Every subscription sends its own request; disposing it cancels the request.
		static IObservable<string> request(Func<HttpRequestMessage> make) {
			return Observable.Create<string>(observer => {
				CancellationTokenSource cancel = new CancellationTokenSource();
				Interlocked.Increment(ref Engine.Pending);
				send(make(), observer, cancel.Token);
				return Disposable.Create(cancel.Cancel);
			});
		}

		static async void send(HttpRequestMessage msg, IObserver<string> observer, CancellationToken cancel) {
			string text = null;
			Exception error = null;
			try {
				HttpResponseMessage response = await client.SendAsync(msg, cancel);
				text = await response.Content.ReadAsStringAsync(cancel);
				int code = (int)response.StatusCode;
				if (code < 200 || code > 299)
					error = new WWWErrorException(code, text, code + " " + response.ReasonPhrase);
			} catch (HttpRequestException e) {
				error = new WWWErrorException(0, null, e.Message);
			} catch (Exception e) {
				error = e;
			}
			Engine.Post(() => {
				Interlocked.Decrement(ref Engine.Pending);
				if (cancel.IsCancellationRequested) return;
				if (error != null) {
					observer.OnError(error);
				} else {
					observer.OnNext(text);
					observer.OnCompleted();
				}
			});
		}
	}
}
