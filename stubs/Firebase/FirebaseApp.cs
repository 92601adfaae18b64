// Stand-in for the Firebase app and its main-thread task helpers: dependencies are always available.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        /// <summary>
        /// Always gives Available at once; the real call checks Google Play services and, on
        /// Android, may fix them.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> cont)
        {
            var done = new TaskCompletionSource<object>();
            task.ContinueWith(t => MainThread.Post(() =>
            {
                cont(t);
                done.SetResult(null);
            }), TaskContinuationOptions.ExecuteSynchronously);
            return done.Task;
        }

        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> cont)
            => ContinueWithOnMainThread((Task)task, t => cont(task));
    }
}
