using System;
using System.Threading.Tasks;
using EvtaNix.Libs.Core;

namespace EvtaNix.Libs.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets the task run without awaiting it; a failure goes to the crash report instead of
        /// being lost.
        /// </summary>
        public static void RunAndContinue(this Task task)
        {
            task.ContinueWith(t => ApplicationManager.SendCrashReport(t.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
