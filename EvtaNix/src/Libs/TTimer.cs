/*
 * Wraps a threading timer that runs its callback repeatedly and tracks whether it is running, so
 * Reset can restart the countdown.
 */
using System.Threading;

namespace EvtaNix.Libs
{
   public class TTimer
   {
      public Timer timer;
      TimerCallback timerCallback;
      int dueTime;

      public bool Running { get; private set; }

      public TTimer(TimerCallback timerCallback, int dueTime)
      {
         this.timerCallback = timerCallback;
         this.dueTime = dueTime;
      }

      public void Start()
      {
         Stop();
         // dueTime is both the first delay and the period, so with 500 the callback fires at 500,
         // 1000 and 1500 ms, and it receives this wrapper as its state.
         timer = new Timer(timerCallback, this, dueTime, dueTime);
         Running = true;
      }

      public void Stop()
      {
         timer?.Dispose();
         timer = null;
         Running = false;
      }

      /// <summary>
      /// Restarts the countdown from zero only while running, so a stopped timer stays stopped.
      /// </summary>
      public void Reset()
      {
         timer?.Dispose();
         timer = null;

         if (Running)
         {
            Start();
         }
      }

      public void DisposeEx()
      {
         timer?.Dispose();
         timer = null;
         timerCallback = null;
      }
   }
}
