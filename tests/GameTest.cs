/*
 * Returns each test to the game's starting state. A one-time snapshot of every static field in the
 * game and engine assemblies is written back by Restart, collections are emptied through their
 * Clear method, and the persistent data path is pointed at a temporary folder owned by the test.
 * The constructor restarts before sending console output to a log the tests inspect. Dispose
 * restores the console and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ELLEDEX.Example;
using ELLEDEX.PlayerProgression;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ELLEDEX.Tests
{
    /// <summary>Resets the static state of the game and the stand-ins before each test, as Unity's domain reload does,
    /// and gives each test its own save folder.</summary>
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// Taken once, when the class is first used, so it holds the values from before any test
        /// ran. Base types are walked and deduplicated, and DeclaredOnly reads each field only on
        /// the type that declares it. Open generic types are skipped because their statics cannot
        /// be read, and constants are left out.
        /// </summary>
        private static readonly (FieldInfo field, object value)[] s_arInitialStatics = new[] { typeof(ProgressionSaveData).Assembly, typeof(GameObject).Assembly }
            .SelectMany(_assembly => _assembly.GetTypes()).Where(_type => !_type.ContainsGenericParameters)
            .SelectMany(_type => BaseTypes(_type)).Distinct()
            .SelectMany(_type => _type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(_field => !_field.IsLiteral).Select(_field => (_field, _field.GetValue(null))).ToArray();

        protected readonly string m_strSaveFolder = Directory.CreateTempSubdirectory().FullName;
        protected readonly StringWriter m_log = new StringWriter();
        private readonly TextWriter m_consoleOut = Console.Out;

        protected GameTest()
        {
            // Restart runs before the redirect, so output from the reset goes to the original
            // console rather than the test log.
            Restart();
            Console.SetOut(m_log);
        }

        private static IEnumerable<Type> BaseTypes(Type _type)
        {
            for (; _type != null; _type = _type.BaseType)
                yield return _type;
        }

        /// <summary>A new start of the game on the same save folder, after the game has stopped as in Unity.</summary>
        protected void Restart()
        {
            PlayerProgressionInitializer.ClearStatics();
            foreach ((FieldInfo field, object value) in s_arInitialStatics)
            {
                // A readonly field keeps its current object; only assignable fields get their
                // snapshot value back.
                if (!field.IsInitOnly)
                    field.SetValue(null, value);
                object current = field.GetValue(null);
                // The snapshot holds references, so a restored collection is the same instance an
                // earlier test filled. Calling its parameterless Clear empties it, and does the
                // same for collections in readonly fields.
                current?.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(current, null);
            }
            // Save files of this test, including those read after a Restart, land in its own
            // folder.
            Application.persistentDataPath = m_strSaveFolder;
        }

        public void Dispose()
        {
            Console.SetOut(m_consoleOut);
            // The delete is recursive, since the game writes its save file into the folder.
            Directory.Delete(m_strSaveFolder, true);
        }

        protected static ProgressionMilestoneBase_SO Milestone(string _strName) => Host.CreateMilestone<ProgressionMilestoneBase_SO>(_strName);

        /// <summary>
        /// Boots with no collection items and no callback for when the core scene is built.
        /// </summary>
        protected static void Boot(params ProgressionMilestoneBase_SO[] _arMilestones) => Host.Boot(_arMilestones, new ProgressionMilestoneBase_SO[0], null);

        protected JObject SaveFile() => JObject.Parse(File.ReadAllText(Path.Combine(m_strSaveFolder, "ProgressionData.json")));

        /// <summary>
        /// Serializes any object, such as a dictionary of save keys, over the whole file.
        /// </summary>
        protected void WriteSaveFile(object _saveData) => File.WriteAllText(Path.Combine(m_strSaveFolder, "ProgressionData.json"), JObject.FromObject(_saveData).ToString());

        /// <summary>Initializes the list event based: its initial met state, then each change it reports.</summary>
        protected static List<bool> Follow(ELLEDEX.PlayerProgression.Conditions.ProgressionMilestoneDataConditionList _conditionList)
        {
            List<bool> liStates = new List<bool>();
            // The first entry is the met state returned at initialization; the callback appends
            // one entry for each reported change.
            liStates.Add(_conditionList.bInitializeConditionsEventBased((_list, _bConditionsMet) => liStates.Add(_bConditionsMet)));
            return liStates;
        }

        /// <summary>An object that the enablers wait for; it initializes when the test says so.</summary>
        protected class WaitForInitialize : ELLEDEX.ProgressionMilestoneSystem.IWaitForInitialize
        {
            public GameObject goMilestoneEnabledObject { get; } = new GameObject("Waited");
            public bool bInitialized { get; private set; }
            public event ELLEDEX.ProgressionMilestoneSystem.IWaitForInitialize.InitializationFunction OnWaitForInitializeDone;

            public void Initialize()
            {
                // Set before raising the event, so handlers already see the object as initialized.
                bInitialized = true;
                OnWaitForInitializeDone?.Invoke(this);
            }
        }
    }
}
