// Stand-in for UnityEngine.Application: persistentDataPath is a setting of the host.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ELLEDEX");
    }
}
