// Stand-in for UniRx's WWWErrorException: a request that got a non-2xx answer or no answer at all.
using System;

namespace UniRx {

	public class WWWErrorException : Exception {
		public int StatusCode;	// 0 when the connection failed
		public string Text;	// the answer's body, if any

		public WWWErrorException(int statusCode, string text, string message) : base(message) {
			StatusCode = statusCode;
			Text = text;
		}
	}
}
