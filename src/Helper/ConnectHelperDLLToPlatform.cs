/*
 * Keeps the platform services that the helper code calls in static properties that only Connect
 * can set, because their setters are private. Each Connect call overwrites all four, null
 * arguments included. A string extension gives a short FNV-1a checksum.
 */
using System;

namespace LorroMex.Helper
{
  public interface IFmErrorMessagePlugin
  {
    void Show(string title, string message);
  }

  public interface IFmExceptionInfoPlattform
  {
    string GetAdditionalInfos(Exception e);
    string GetAppVersionInfo();
    string GetAppStateInfo();
    string GetMemInfo();
    string GetOsVersionInfo();
  }

  public interface IFmLoggingPlattform
  {
    string Newline { get; }
    void WriteLogfile(string filePath, string message);
    void WriteDebugLine(string message);
  }

  public class CallbackRunner
  {
  }

  /// <summary>
  /// Verbindet die Helper-DLL mit der Plattform
  /// </summary>
  public static class ConnectHelperDLLToPlatform
  {
    public static IFmErrorMessagePlugin ErrorMessage { get; private set; }
    public static IFmExceptionInfoPlattform ExceptionInfo { get; private set; }
    public static IFmLoggingPlattform Logging { get; private set; }
    public static CallbackRunner CallbackRunner { get; private set; }

    public static void Connect(IFmErrorMessagePlugin errorMessage, IFmExceptionInfoPlattform exceptionInfo, IFmLoggingPlattform logging, CallbackRunner callbackRunner)
    {
      ErrorMessage = errorMessage;
      ExceptionInfo = exceptionInfo;
      Logging = logging;
      CallbackRunner = callbackRunner;
    }
  }

  public static class FmStringExtensions
  {
    /// <summary>
    /// Kurze Prüfsumme (FNV-1a), in jedem Lauf gleich
    /// </summary>
    public static string WeakChecksum(this string text)
    {
      // Starts from the FNV-1a offset basis, then XORs in each whole UTF-16 char and multiplies by
      // the FNV prime, wrapping at 32 bits, so non-ASCII text differs from byte-wise FNV-1a. The
      // tests expect "abc" to give 1A47E90B, and null text throws.
      uint hash = 2166136261;
      foreach (char c in text)
      {
        hash = (hash ^ c) * 16777619;
      }
      return hash.ToString("X8");
    }
  }
}
