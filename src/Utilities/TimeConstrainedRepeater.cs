using System;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;

namespace AutoMate.Plugins.Utilities
{
	/// <summary>
	/// Class creates a method executed periodically repeatedly for a certain time given in
	/// Timeout property.
	/// </summary>
	/// <example>
	///     <code>
	///         var r = new TimeConstrainedRepeater(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(30));
	///         string response = r.DoWhile(() => context.ReadChar(), null);
	///         if (r.TimeoutExceeded)
	///         {
	///             context.Log("test");
	///         }
	///     </code>
	/// </example>
	[ComVisible( false )]
	public class TimeConstrainedRepeater
	{
		/// <summary>
		/// Create repeater based on default settings:  one second delay, no timeout.
		/// </summary>
		public TimeConstrainedRepeater()
			: this( TimeSpan.FromSeconds( 1 ), TimeSpan.MaxValue )
		{
		}

		/// <summary>
		/// Create repeater with a given delay and no timeout.
		/// </summary>
		/// <param name="delay">Time between executions.</param>
		public TimeConstrainedRepeater( TimeSpan delay )
			: this( delay, TimeSpan.MaxValue )
		{
		}

		/// <summary>
		/// Create repeater with a given delay and timeout.
		/// </summary>
		/// <param name="delay">Time between executions.</param>
		/// <param name="timeout">Max time we wait for execution to end.</param>
		public TimeConstrainedRepeater( TimeSpan delay, TimeSpan timeout )
		{
			Delay = delay;
			Timeout = timeout;
		}

		/// <summary>
		/// Gets or sets the delay.
		/// </summary>
		/// <include file='ReferenceManual.xml' path='AutoMate/ReferenceManual/Classes/TimeConstrainedRepeater/Delay/*' />
		public TimeSpan Delay { get; set; }

		/// <summary>
		/// Gets or sets the timeout.
		/// </summary>
		public TimeSpan Timeout { get; set; }

		/// <summary>
		/// Gets a value indicating whether timeout was exceeded during the last DoWhile call.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if timeout exceeded; otherwise, <c>false</c>.
		/// </value>
		public bool TimeoutExceeded { get; private set; }

		/// <summary>
		/// Repeatedly invokes the body between delays until predicate returns false.
		/// </summary>
		/// <typeparam name="T">Return type of evaluator.</typeparam>
		/// <param name="func">The func.</param>
		/// <returns></returns>
		public T DoWhile<T>(RepetitionEvaluator<T> func)
		{
			return DoWhile(func, default(T));
		}

		/// <summary>
		/// Repeatedly invokes the body between delays until predicate returns false.
		/// </summary>
		/// <typeparam name="T">Return type of evaluator.</typeparam>
		/// <param name="func">The func.</param>
		/// <param name="whileValue">The while value.</param>
		/// <returns>Evaluated value or <paramref name="whileValue"/>.</returns>
		/// <include file='ReferenceManual.xml' path='AutoMate/ReferenceManual/Classes/TimeConstrainedRepeater/DoWhile/*' />
		public T DoWhile<T>(RepetitionEvaluator<T> func, T whileValue)
		{
			Stopwatch sw = Stopwatch.StartNew();
			TimeoutExceeded = false;
			while (true)
			{
				T result = func();
				if (!Equals(result, whileValue)) return result;

				Thread.Sleep(Delay);

				if (Timeout != TimeSpan.MaxValue && sw.Elapsed >= Timeout)
					break;
			}
			sw.Stop();

			TimeoutExceeded = Timeout != TimeSpan.MaxValue && sw.Elapsed >= Timeout;
			return whileValue;
		}

		/// <summary>
		/// Represents a callback that yields a value.
		/// </summary>
		/// <typeparam name="T">Return type.</typeparam>
		[ComVisible( false )]
		public delegate T RepetitionEvaluator<T>();
	}
}
