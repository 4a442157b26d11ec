/*
 * Connects the shared helper libraries to Unity at startup. Connect hands them Unity-backed
 * objects for error messages, exception details, logging, callbacks and application paths, then
 * sets the path separator, the temp directory, the log handler and the XML serialization mode. The
 * plugin classes answer the helpers' queries from Unity's Application and SystemInfo values.
 * LoggingUnity keeps one flag that both of its methods share, so a log call that arrives while
 * another is running on the same instance is dropped instead of nesting.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using LorroMex.GameHelper;
using LorroMex.GameHelper.Data;
using LorroMex.Helper;
using LorroMex.Helper.IO;
using LorroMex.Helper.Localization;
using LorroMex.Helper.Serialisation;
using UnityEngine;

namespace LorroMex.PlatformHelper 
{	
  public class ConnectHelperDLLsToUnity
  {	
		/// <summary>
		/// The plugins are registered first and the static FmPath and serializer settings are
		/// assigned afterwards, so every later helper call shares these values.
		/// </summary>
		public static void Connect(IFmAppDef appDef)
		{		
			// Helper verbinden
			ConnectHelperDLLToPlatform.Connect(
				new ErrorMessageUnity(),
				new ExceptionInfoUnity(), 
        new LoggingUnity(),
				new CallbackRunner());

      // GameHelper verbinden
      ConnectGameHelperDLLToPlatform.Connect(
				appDef,
        new AppPathUnity());

			// Pfad-Trenner festlegen
			FmPath.SeparatorChar = '/';

			// TempDir setzen
			FmPath.TempDir = Application.persistentDataPath;
			
			// Logging-Plattform festlegen
			UnityLogHandler.Install();
		 
      // Serialisierung-Methode einstellen
      if (Application.platform == RuntimePlatform.IPhonePlayer ||
          Application.platform == RuntimePlatform.OSXPlayer ||
          Application.platform == RuntimePlatform.OSXDashboardPlayer)
      {
        // iOS and macOS players turn the standard Microsoft serialization off, and every other
        // platform, editors included, turns it on.
        FmXmlSerializer.UseStandardMicrosoftSerialization = false;
      }
      else
      {
        FmXmlSerializer.UseStandardMicrosoftSerialization = true;
      }
		}

  }

  public class ErrorMessageUnity : IFmErrorMessagePlugin
  {
    public void Show(string title, string message)
    {
      // wegen dem Fenster im Auto-Test
      if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
      {
        // In the Windows and macOS editors the message is dropped and the caller gets no sign of
        // it. Only player builds reach the message box.
        return;
      }

      FmNguiMsgBox.ShowMsgBox(title, message, null);
    }
 }

  /// <summary>
  /// Plattformspezifische Zusatzinformationen bei Exceptions
  /// </summary>
  public class ExceptionInfoUnity : IFmExceptionInfoPlattform
  {
    /// <summary>
    /// Plattformspezifische Zusatzinformationen zur Exception holen.
    /// </summary>
    public string GetAdditionalInfos(Exception e)
    {
      // Exception reports get no platform details, only an empty string.
      return string.Empty;
    }

    /// <summary>
    /// Plattformspezifische Zusatzinformationen zur App (Datenpfad und Szene) holen.
    /// </summary>
    public string GetAppVersionInfo()
    {
      string path = Application.persistentDataPath;
      // Replace removes every occurrence of these segments, not only a trailing one. For example,
      // "/data/user/app/files" becomes "/user/app", and cutting the leading slash then gives
      // "user/app".
      path = path.Replace("/files", "");
      path = path.Replace("/data", "");
      if (path.StartsWith("/"))
        path = path.Substring(1);

      return string.Format("'{0}' / Szene: {1}", path, Application.loadedLevelName);
    }

    public string GetAppStateInfo()
    {
      // If the data is not loaded, the result is an empty string. Any exception while reading play
      // data is swallowed and also gives an empty string.
      try
      {
        if (CsApplicationData.IsApplicationDataLoaded)
        {
          var hours = CsApplicationData.Data.AllPlayData.GetPlayTime(null, new DateTime(2000, 1, 1), DateTime.Now).TotalHours;
          // Example: 12 starts, 3.24 h of play time and 90 s running give "Count=12, Time=3.2h,
          // Running=1.5m". F1 formats with one decimal in the current culture.
          return string.Format("Count={0}, Time={1}h, Running={2}m", CsApplicationData.Data.AppStartedCount, hours.ToString("F1"), (DateTime.Now - CsApplicationData.Data.AppStartTime).TotalMinutes.ToString("F1"));
        }
      }
      catch
      {
        
      }
      return string.Empty;
    }

    public string GetMemInfo()
    {
      // The device identifier goes through WeakChecksum before it is inserted, so the raw value is
      // not placed in the string.
      return string.Format("{0} / {1} / ID: {2}, {3} ({4} Kerne), {5} MB", SystemInfo.deviceModel, SystemInfo.deviceType,
        SystemInfo.deviceUniqueIdentifier.WeakChecksum(),
        SystemInfo.processorType, SystemInfo.processorCount,
        SystemInfo.systemMemorySize);
    }
    
    public string GetOsVersionInfo()
    {
      return string.Format("{0} ({1}), Unity: {2}, {3}", SystemInfo.operatingSystem, Application.platform,
        Application.unityVersion, Application.systemLanguage);
    }
  }

  /// <summary>
  /// AppPath für Unity
  /// </summary>
  public class AppPathUnity : IFmAppPathPlattform
  {
    /// <summary>
    /// Log files go into the persistent directory, which also serves as the user data root and as
    /// FmPath.TempDir.
    /// </summary>
    public string LogfileDir { get { return UserDataRootPath; } }
    public string SystemAppPath { get { return Application.dataPath; } }

    public string SystemDataRootPath { get { return Application.dataPath; } }
    public string UserDataRootPath { get { return Application.persistentDataPath; } }
  }

  /// <summary>
  /// Logging unter Unity möglich
  /// </summary>
  public class LoggingUnity : IFmLoggingPlattform
  {
    /// <summary>
    /// Guard against re-entry shared by WriteLogfile and WriteDebugLine. While it is set, any
    /// further call on this instance returns at once, and the finally blocks clear it even when
    /// writing fails.
    /// </summary>
    private bool logging;

    /// <summary>
    /// The newline is fixed to CRLF on every platform, even though paths use '/'.
    /// </summary>
    public string Newline { get { return "\r\n"; } }

    public void WriteLogfile(string filePath, string message)
    {
      if (logging) return;
      logging = true;
      try
      {
        try
        {
          // Logfile schreiben
  				// The file is opened in append mode, so each call adds one line and earlier
  				// content is kept.
  				using (StreamWriter streamWriter = new StreamWriter(filePath, true, Encoding.Default))
  				{
  					streamWriter.WriteLine(message);
  				}
        }
  			catch (Exception exception)
  			{
  				// Write failures are reported to the Unity console rather than passed to the
  				// caller.
  				UnityEngine.Debug.Log("Fehler beim Schreiben ins Logfile!" + "\n\n" + exception.Message);
  			}
      }
      finally
      {
        logging = false;
      }
    }

    public void WriteDebugLine(string message)
    {
      // Abfangen bei Endlos-Loggen
      if (logging) return;
      logging = true;

      try
      {
        try
        {
    			// Any exception from Debug.Log is ignored.
    			UnityEngine.Debug.Log(message);
        }
        catch
        {
        }
      }
      finally
      {
        logging = false;
      }
    }
  }

  /// <summary>
  /// Abfrage von HTML-Dateien
  /// </summary>
  public class HelpFilePath
  {
    public static string Get()
    {
    // Builds the help page address from the application name and the current language, both
    // lower-cased.
    return string.Format("http://help.example/doc/{0}/{1}/doc.htm",
          FmAppPath.Data.ApplicationDefs.AppName.ToLower(), Helper.Localization.FmLocalization.Instance.CurrentLanguage.ToString().ToLower());
  }

  }
}
