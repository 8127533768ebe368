/*
 * Gives every test a freshly reset engine scene and its own temporary folder as
 * Application.persistentDataPath. Dispose resets the engine again and points Console back at
 * standard output. Parallel test runs are off for the whole assembly because each of these steps
 * changes process-wide static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Common
{
    /// <summary>Each test starts in an empty scene with its own persistent data folder.</summary>
    public abstract class SceneTest : IDisposable
    {
        protected SceneTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Application.persistentDataPath = DataPath;
            Engine.Reset();
        }

        protected string DataPath { get; }

        protected static StringWriter CaptureLog()
        {
            var log = new StringWriter();
            Console.SetOut(log);
            return log;
        }

        public virtual void Dispose()
        {
            Engine.Reset();
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        }
    }
}
