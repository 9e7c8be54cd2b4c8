// Stand-in for UniTask (Cysharp.Threading.Tasks), which NuGet here doesn't serve. Not UniTask:
// a UniTask wraps a Task that starts at once; Yield, Delay, DelayFrame and WaitUntil resume in later
// frames of the engine stand-in's loop (game time), on the loop's SynchronizationContext.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public enum PlayerLoopTiming
    {
        FixedUpdate,
        Update
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        /// <summary>
        /// A Task can be awaited any number of times, so this stub lets one UniTask be awaited more
        /// than once, which UniTask itself does not allow.
        /// </summary>
        private readonly Task task;

        internal UniTask(Task task) => this.task = task;

        public TaskAwaiter GetAwaiter() => (task ?? Task.CompletedTask).GetAwaiter();

        public static UniTask CompletedTask => default;

        public static UniTask Yield(PlayerLoopTiming timing = PlayerLoopTiming.Update) =>
            new UniTask(Engine.Schedule(timing, () => true));

        public static UniTask DelayFrame(int delayFrameCount)
        {
            var frame = Time.frameCount + delayFrameCount;
            return new UniTask(Engine.Schedule(PlayerLoopTiming.Update, () => Time.frameCount >= frame));
        }

        public static UniTask Delay(int millisecondsDelay) => Delay(TimeSpan.FromMilliseconds(millisecondsDelay));

        public static UniTask Delay(TimeSpan delayTimeSpan)
        {
            var until = Time.now + delayTimeSpan.TotalSeconds;
            return new UniTask(Engine.Schedule(PlayerLoopTiming.Update, () => Time.now >= until));
        }

        public static UniTask WaitUntil(Func<bool> predicate) =>
            new UniTask(Engine.Schedule(PlayerLoopTiming.Update, predicate));
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        private readonly Task<T> task;

        internal UniTask(Task<T> task) => this.task = task;

        /// <summary>
        /// A default UniTask&lt;T&gt; holds no task, so awaiting it throws NullReferenceException
        /// in this stub, unlike UniTask, where it completes at once with the default value.
        /// </summary>
        public TaskAwaiter<T> GetAwaiter() => task.GetAwaiter();
    }

    public static class UnityAsyncExtensions
    {
        // `await new WaitUntil(...)`
        public static TaskAwaiter GetAwaiter(this WaitUntil instruction) =>
            UniTask.WaitUntil(instruction.predicate).GetAwaiter();
    }

    public struct AsyncUniTaskMethodBuilder
    {
        private AsyncTaskMethodBuilder builder;

        public static AsyncUniTaskMethodBuilder Create() =>
            new AsyncUniTaskMethodBuilder { builder = AsyncTaskMethodBuilder.Create() };

        public UniTask Task => new UniTask(builder.Task);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine =>
            builder.Start(ref stateMachine);
        public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        public void SetResult() => builder.SetResult();
        public void SetException(Exception exception) => builder.SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine =>
            builder.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter,
            ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine =>
            builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        private AsyncTaskMethodBuilder<T> builder;

        public static AsyncUniTaskMethodBuilder<T> Create() =>
            new AsyncUniTaskMethodBuilder<T> { builder = AsyncTaskMethodBuilder<T>.Create() };

        public UniTask<T> Task => new UniTask<T>(builder.Task);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine =>
            builder.Start(ref stateMachine);
        public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
        public void SetResult(T result) => builder.SetResult(result);
        public void SetException(Exception exception) => builder.SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine =>
            builder.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter,
            ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine =>
            builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
    }
}
