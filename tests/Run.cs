// Runs a scene of the example with commands, as `dotnet run --project example -- SCENE` does, and returns what it printed.
using System;
using System.IO;
using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Run
    {
        static Run()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        }

        /// <summary>Loads the scene, runs the commands, returns the output.</summary>
        public static string Scene(string scene, params string[] commands)
        {
            var output = new StringWriter();
            var old = Console.Out;
            Console.SetOut(output);
            try
            {
                if (scene != null) Host.Start(scene);
                foreach (var c in commands) Host.Execute(c);
            }
            finally { Console.SetOut(old); }
            return output.ToString();
        }

        /// <summary>Runs more commands in the scene already loaded.</summary>
        public static string More(params string[] commands) => Scene(null, commands);
    }
}
