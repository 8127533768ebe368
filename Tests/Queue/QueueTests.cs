/*
 * Checks the initialization queue. The sample component must log its services and completion in
 * order. InitQueue must start a service only after the previous one calls onComplete. An error
 * reported through onError must stop the queue before the remaining services and the completion
 * callback run. DeferredService keeps its onComplete so the test decides when it finishes, while
 * FailingService reports Failed at once.
 */
using System;
using System.Reflection;
using Modules.General.InitializationQueue;
using Modules.General.InitializationQueue.Sample;
using Modules.General.ServicesInitialization;
using Modules.Hive.Ioc;
using Tests.Common;
using UnityEngine;
using Xunit;

namespace Tests.Queue
{
    public class QueueTests : SceneTest
    {
        [Fact]
        public void SampleInitializesServiceBThenServiceCThenCompletes()
        {
            var log = CaptureLog();
            new GameObject("Sample").AddComponent<TestInitializationQueue>();

            Assert.Equal(new[] { "ServiceB initialized", "ServiceB.Test", "ServiceC initialized", "InitComplete!" },
                log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void NextServiceStartsOnlyWhenThePreviousCompletes()
        {
            // Builds the queue from service types. The test relies on the container giving back
            // the same DeferredService instance that the queue runs.
            var queue = new InitQueue(typeof(DeferredService), typeof(ServiceB));
            var deferred = queue.Container.Resolve<DeferredService>();
            bool completed = false;
            var log = CaptureLog();

            queue.Run(() => completed = true, null);
            Assert.DoesNotContain("ServiceB", log.ToString());

            deferred.Complete();
            Assert.Contains("ServiceB initialized", log.ToString());
            Assert.True(completed);
        }

        [Fact]
        public void FailingServiceReachesOnInitErrorAndStopsTheQueue()
        {
            var sample = new GameObject("Sample").AddComponent<TestInitializationQueue>();
            // OnInitError is private, so reflection binds it to this sample instance to serve as
            // the queue's error handler.
            var onError = typeof(TestInitializationQueue).GetMethod("OnInitError", BindingFlags.NonPublic | BindingFlags.Instance)
                .CreateDelegate<Action<IInitializableService, InitializationStatus>>(sample);
            var log = CaptureLog();

            new InitQueue(typeof(FailingService), typeof(ServiceB)).Run(() => Debug.Log("InitComplete!"), onError);

            // Only the error line appears: ServiceB never starts and "InitComplete!" is never
            // logged.
            Assert.Equal("Error: ServiceName: FailingService Error Code: Failed", log.ToString().Trim());
        }

        public class DeferredService : IInitializableService
        {
            private Action complete;

            public void InitializeService(IServiceContainer container, Action onComplete, Action<IInitializableService, InitializationStatus> onError = null)
            {
                complete = onComplete;
            }

            /// <summary>
            /// Runs the stored onComplete, so it is meaningful only after InitializeService has
            /// been called.
            /// </summary>
            public void Complete() => complete();
        }

        public class FailingService : IInitializableService
        {
            public void InitializeService(IServiceContainer container, Action onComplete, Action<IInitializableService, InitializationStatus> onError = null)
            {
                // Reports Failed at once and never calls onComplete.
                onError(this, InitializationStatus.Failed);
            }
        }
    }
}
