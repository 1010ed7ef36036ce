using System;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;

namespace Selvivex.Concentration 
{
	/// <summary>
	/// Summary description for CountDownControl.
	/// </summary>
	public class CountDownControl : System.Windows.Forms.Label
	{
		private int _startTickCount;
		/// <summary>
		/// Milliseconds left on the countdown, shown as the label text. It is written on the worker
		/// thread and read on the UI thread.
		/// </summary>
		private int _timeLeft;
		private int _countDownStartValue;
		private Thread _countDownThread;
		private Concentration _startupPage;

		private EventHandler _updateTimerHandler;
		private bool _threadStarted;
		/// <summary>
		/// Polled by the worker loop; setting it stops the thread within about one 100 ms sleep.
		/// </summary>
		private bool _endThread;

		public CountDownControl(int countDownStartValue, Concentration startupPage)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_updateTimerHandler = new EventHandler(UpdateTimer);

			_threadStarted = false;
			_endThread = false;
			_startupPage = startupPage;

			_countDownStartValue = countDownStartValue;
		}

		/// <summary>
		/// Start the countdown.
		/// </summary>
		public void StartCountDown() 
		{
			// The guard stops a second worker thread from starting while one is already running.
			if(false == _threadStarted) 
			{
				_endThread = false;
			
				// Elapsed time is measured from this tick, so starting again restarts the clock
				// from the full value.
				_startTickCount = Environment.TickCount;
				_threadStarted = true;

				// Start the thread
				_countDownThread 
					= new Thread(new ThreadStart(CountDown));
				_countDownThread.Start();
			}
		}

		/// <summary>
		/// Reset the countdown.
		/// </summary>
		public void Reset() 
		{
			if(true == _threadStarted)
			{
				// Only signals the running thread; _timeLeft is set back at once, and the loop
				// stops without another decrement.
				_endThread = true;
			}
			_timeLeft = _countDownStartValue;

			// This needs to be done on the main thread, otherwise
			// we get an exception about cross thread operations.
			this.Invoke(_updateTimerHandler);
		}

		/// <summary>
		/// Resume the countdown.
		/// </summary>
		public void ResumeThread() 
		{
			// Unlike StartCountDown, the start tick is kept, so time spent paused still counts as
			// elapsed.
			if(false == _threadStarted) 
			{
				_endThread = false;

				// Start the thread
				_countDownThread 
					= new Thread(new ThreadStart(CountDown));
				_threadStarted = true;
				_countDownThread.Start();
			}
		}

		/// <summary>
		/// Force the thread to end.
		/// </summary>
		public void EndThread() 
		{
			_endThread = true;
		}

		/// <summary>
		/// The thread function.
		/// </summary>
		protected void CountDown() 
		{
			// Keep going until we reach 0 or the _endThread
			// variable is set to true.
			while(false == _endThread && _timeLeft > 0) 
			{
				// Pause for a small amount of time so
				// we do not use so much CPU power.
				Thread.Sleep(100);

				// A stop, Reset or Dispose during the sleep ends the loop before this tick can
				// overwrite the time or update a disposed label.
				if(true == _endThread)
				{
					break;
				}
				DecrementCountDown();

				// This needs to be done on the main thread, otherwise
				// we get an exception about cross thread operations.
				this.Invoke(_updateTimerHandler);
			}

			// After Dispose the label has no handle left to invoke on.
			if(false == IsDisposed)
			{
				this.Invoke(_updateTimerHandler);
			}
			// The started flag is cleared only after the final Invoke, so a Start call during that
			// Invoke is ignored.
			_threadStarted = false;
			_endThread = false;
		}
		
		/// <summary>
		/// Update the timer display
		/// </summary>
		protected void UpdateTimer(object sender, EventArgs e) 
		{
			// Uses the current culture, while UpdateDisplay and InitializeComponent use the
			// invariant culture.
			Text 
				= _timeLeft.ToString(CultureInfo.CurrentCulture);
			Refresh();
		}

		/// <summary>
		/// Update the number of seconds left
		/// </summary>
		protected void DecrementCountDown() 
		{
			// Recomputed from the start value rather than decremented, so sleep jitter does not
			// add up; it is clamped so the display never drops below 0.
			_timeLeft = Math.Max(0, _countDownStartValue - GetElapsedTicks());
		}

		/// <summary>
		/// Get the number of ticks since the starting tick count.
		/// </summary>
		/// <returns>The number of elapsed ticks.</returns>
		protected int GetElapsedTicks() 
		{
			int elapsedTicks = 0;
			int currentTickCount = Environment.TickCount;

			// The current tick count is greater than the start tick count.
			if(currentTickCount >= _startTickCount) 
			{
				elapsedTicks = currentTickCount - _startTickCount;
			}
			else 
			{
				// The tick count wrapped from int.MaxValue to int.MinValue; the unchecked
				// difference is still the elapsed time.
				elapsedTicks 
					= unchecked(currentTickCount - _startTickCount);
			}
			return elapsedTicks;
		}

		/// <summary>
		/// Update the display of the time only.
		/// </summary>
		public void UpdateDisplay() 
		{
			Text 
				= _timeLeft.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns the time left on the timer.
		/// </summary>
		public int TimeLeft 
		{
			get{return _timeLeft;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// If the thread is running, end it
			_endThread = true;

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Text 
				= _timeLeft.ToString(CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
