using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Engine state is static: each test starts from a fresh load of the Menu, or of the level it
    /// names, and tests run one at a time.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Host.Boot();
        }

        protected static void Load(string sceneName) => Host.Load(sceneName);

        protected static void Run(params string[] commands)
        {
            foreach (var command in commands)
                Host.Execute(command);
        }

        /// <summary>
        /// What the game printed while the commands ran.
        /// </summary>
        protected static string Output(params string[] commands)
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Run(commands);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    }
}
