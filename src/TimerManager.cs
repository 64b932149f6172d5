/*
 * Keeps WinForms timers keyed by integer id and reports each tick through OnTimer with that id.
 * SetTimer creates or restarts a timer. KillTimer stops it but leaves it in the table, so a later
 * SetTimer for the same id reuses and restarts it.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MelviRix.Platform
{
	public class TimerManager
	{
		private Hashtable timers = new Hashtable();

		public OnTimerHandler OnTimer;

		public TimerManager()
		{
		}
		
		public void SetTimer( int timerId, int interval )
		{
			if( timers.Contains(timerId) )
			{
				Timer oldTimer = (Timer)timers[timerId];
				oldTimer.Interval = interval;
				// Stop then Start restarts the countdown with the new interval.
				oldTimer.Stop();
				oldTimer.Start();
			}
			else
			{
				Timer newTimer = new Timer();
				newTimer.Interval = interval;
				newTimer.Tick += new EventHandler(timer_Tick);
				newTimer.Start();
				timers.Add( timerId, newTimer );
			}

		}

		public void KillTimer( int timerId )
		{
			if( timers.Contains(timerId) )
			{
				((Timer)timers[timerId]).Stop();
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			if( OnTimer != null )
			{
				int timerId = -1;
				// The id is found by searching for the sender; if none matches, OnTimer gets -1.
				foreach( object key in timers.Keys )
				{
					if( sender == timers[key] )
					{
						timerId = (int)key;
						break;
					}
				}
				OnTimer(timerId);
			}
		}
	}
}
