// Stand-in for the Play-services task API (Android.Gms.Tasks) and its await extension
// (Android.Gms.Extensions.TasksExtensions.AsAsync).
using System;

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
        internal readonly System.Threading.Tasks.TaskCompletionSource<Java.Lang.Object> Source =
            new System.Threading.Tasks.TaskCompletionSource<Java.Lang.Object>(System.Threading.Tasks.TaskCreationOptions.RunContinuationsAsynchronously);

        public bool IsComplete => Source.Task.IsCompleted;
    }

    public class TaskCompletionSource : Java.Lang.Object
    {
        public Task Task { get; } = new Task();

        /// <summary>
        /// A second result or exception is dropped here, while the Play-services SetResult throws
        /// once the task is complete.
        /// </summary>
        public void SetResult(Java.Lang.Object result) => Task.Source.TrySetResult(result);
        public void SetException(Exception exception) => Task.Source.TrySetException(exception);
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        public static async System.Threading.Tasks.Task<T> AsAsync<T>(this Android.Gms.Tasks.Task task) where T : class, Android.Runtime.IJavaObject =>
            (T)(object)await task.Source.Task;
    }
}
