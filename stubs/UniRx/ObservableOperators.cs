// Stand-in for the UniRx operators the game chains after ObservableWWW, handed on to System.Reactive.
// Their results reach the main thread: timeouts and retries run on Rx schedulers, and what comes
// out of them is posted through Engine.Post (counted in Engine.Pending meanwhile).
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using UnityEngine;

namespace UniRx {

	public static class ObservableOperators {
		// Whichever reaches the main thread first wins: the source or, after dueTime, a TimeoutException.
		public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime) {
			return Observable.Amb(source, postError<T>(new TimeoutException()).DelaySubscription(dueTime));
		}

		// Resubscribes after delay, up to retryCount times; onError sees every error.
		public static IObservable<T> OnErrorRetry<T, TException>(this IObservable<T> source, Action<TException> onError, int retryCount, TimeSpan delay)
			where TException : Exception {
			return Observable.Defer(() => {
				int retries = 0;
				IObservable<T> self = null;
				self = Observable.Catch(source, (TException ex) => {
					onError(ex);
					if (retries++ >= retryCount) return Observable.Throw<T>(ex);
					Interlocked.Increment(ref Engine.Pending);	// held until the retry is sent
					return Observable.Create<T>(observer => {
						IDisposable retry = self.Subscribe(observer);
						Interlocked.Decrement(ref Engine.Pending);
						return retry;
					}).DelaySubscription(delay);
				});
				return self;
			});
		}

		public static IObservable<T> CatchIgnore<T, TException>(this IObservable<T> source, Action<TException> errorAction)
			where TException : Exception {
			return Observable.Catch(source, (TException ex) => {
				errorAction(ex);
				return Observable.Empty<T>();
			});
		}

		static IObservable<T> postError<T>(Exception error) {
			return Observable.Create<T>(observer => {
				Interlocked.Increment(ref Engine.Pending);
				Engine.Post(() => {
					Interlocked.Decrement(ref Engine.Pending);
					observer.OnError(error);
				});
				return Disposable.Empty;
			});
		}
	}
}
