/*
 * Appends every Unity log message to <LogfileDir>/<AppName>.log and, for errors and exceptions,
 * shows a "Fehler" box with the message and system details. FmAppPath.Data and the helper services
 * are read on every message, so both must be connected before the first one arrives.
 */
using System.IO;
using LorroMex.GameHelper;
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
  /// <summary>
  /// Unity-Meldungen ins Logfile schreiben, Fehler anzeigen
  /// </summary>
  public static class UnityLogHandler
  {
    public static void Install()
    {
      // nur einmal anmelden
      Application.logMessageReceived -= OnLogMessage;
      Application.logMessageReceived += OnLogMessage;
    }

    private static void OnLogMessage(string condition, string stackTrace, LogType type)
    {
      FmAppPath appPath = FmAppPath.Data;
      ConnectHelperDLLToPlatform.Logging.WriteLogfile(Path.Combine(appPath.Plattform.LogfileDir, appPath.ApplicationDefs.AppName + ".log"), condition);

      if (type == LogType.Error || type == LogType.Exception)
      {
        IFmExceptionInfoPlattform info = ConnectHelperDLLToPlatform.ExceptionInfo;
        // An empty info part still adds its newline, which leaves a blank line in the report.
        ConnectHelperDLLToPlatform.ErrorMessage.Show("Fehler", string.Join("\n", condition, info.GetAppVersionInfo(), info.GetAppStateInfo(), info.GetMemInfo(), info.GetOsVersionInfo()));
      }
    }
  }
}
