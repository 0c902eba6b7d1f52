using System;
using System.Threading;
using System.Threading.Tasks;

namespace Alpha.ProcesoExcelSufijos
{
    public static class TaskEx
    {
        /// <summary>
        /// Runs the action on the given scheduler, or on the thread pool when it is null.
        /// </summary>
        public static Task Run(Action action, TaskScheduler scheduler)
        {
            return Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.DenyChildAttach, scheduler ?? TaskScheduler.Default);
        }
    }
}
