// Stand-in for the Unity engine: only what the project calls.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
  public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, OSXPlayer, OSXDashboardPlayer, OSXEditor, WindowsEditor }

  public enum LogType { Error, Log, Exception }

  public static class Application
  {
    /// <summary>
    /// Settable here; in Unity, persistentDataPath, dataPath and platform are read-only.
    /// </summary>
    public static string persistentDataPath { get; set; } = Path.GetTempPath().TrimEnd('/');
    public static string dataPath { get; set; } = AppContext.BaseDirectory;
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    public static string loadedLevelName { get; set; }
    /// <summary>
    /// Gives the .NET runtime version here, not the Unity engine version as in Unity.
    /// </summary>
    public static string unityVersion { get; set; } = Environment.Version.ToString();
    public static string systemLanguage { get; set; } = CultureInfo.CurrentUICulture.EnglishName;

    public static event Action<string, string, LogType> logMessageReceived;

    internal static void Log(object message, LogType type)
    {
      Console.WriteLine(message);
      if (logMessageReceived != null) logMessageReceived(message.ToString(), Environment.StackTrace, type);
    }
  }

  public static class Debug
  {
    public static void Log(object message) { Application.Log(message, LogType.Log); }
    public static void LogError(object message) { Application.Log(message, LogType.Error); }
  }

  public static class SystemInfo
  {
    public static string deviceModel { get { return Environment.MachineName; } }
    public static string deviceType { get { return "Desktop"; } }
    public static string deviceUniqueIdentifier { get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; } }
    public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
    public static int processorCount { get { return Environment.ProcessorCount; } }
    public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
    public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
  }
}
