/*
 * xUnit tests drive the Unity connection against the stub engine and read its effects from the
 * captured console, the logfile and the static helper settings. xUnit builds a new instance for
 * each test, and the constructor resets the shared static state and connects again, using the
 * class itself as app definition.
 */
using System;
using System.Globalization;
using System.IO;
using LorroMex.GameHelper;
using LorroMex.GameHelper.Data;
using LorroMex.Helper;
using LorroMex.Helper.IO;
using LorroMex.Helper.Serialisation;
using UnityEngine;
using Xunit;

namespace LorroMex.PlatformHelper.Tests
{
  public class PlatformHelperTests : IFmAppDef
  {
    private readonly string dir = Directory.CreateTempSubdirectory().FullName;
    private readonly StringWriter console = new StringWriter();

    public string AppName { get { return "TestApp"; } }

    public PlatformHelperTests()
    {
      // Fixes the culture so that culture-dependent formatting can't change expected strings such
      // as 1.5h.
      CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
      Console.SetOut(console);
      Application.persistentDataPath = dir;
      Application.platform = RuntimePlatform.LinuxPlayer;
      CsApplicationData.Data = null;
      ConnectHelperDLLsToUnity.Connect(this);
    }

    [Theory]
    [InlineData(RuntimePlatform.IPhonePlayer, false)]
    [InlineData(RuntimePlatform.LinuxPlayer, true)]
    public void ConnectSetsPathsAndSerialization(RuntimePlatform platform, bool standard)
    {
      // The tests expect standard serialization off on iPhone and on for Linux, with '/' and
      // persistentDataPath as separator and temp dir on both platforms.
      Application.platform = platform;
      ConnectHelperDLLsToUnity.Connect(this);
      Assert.Equal('/', FmPath.SeparatorChar);
      Assert.Equal(dir, FmPath.TempDir);
      Assert.Equal(standard, FmXmlSerializer.UseStandardMicrosoftSerialization);
    }

    [Fact]
    public void UnityLogIsAppendedOnceAndErrorShowsReport()
    {
      string path = Path.Combine(dir, "TestApp.log");
      // This content must survive, because the log is appended to and not overwritten.
      File.WriteAllText(path, "x\n");
      // A second Connect must not register the handler twice; if it did, a and b would each appear
      // twice in the file.
      ConnectHelperDLLsToUnity.Connect(this);
      UnityEngine.Debug.Log("a");
      Assert.DoesNotContain("Fehler:", console.ToString());
      UnityEngine.Debug.LogError("b");
      Assert.Equal(new[] { "x", "a", "b" }, File.ReadAllLines(path));
      IFmExceptionInfoPlattform info = ConnectHelperDLLToPlatform.ExceptionInfo;
      // With no app data the state part is empty, which gives the double newline.
      Assert.Contains("Fehler: b\n" + info.GetAppVersionInfo() + "\n\n" + info.GetMemInfo() + "\n" + info.GetOsVersionInfo(), console.ToString());

      Application.platform = RuntimePlatform.WindowsEditor;
      UnityEngine.Debug.LogError("c");
      Assert.DoesNotContain("Fehler: c", console.ToString());
    }

    [Fact]
    public void ExceptionReportInfos()
    {
      IFmExceptionInfoPlattform info = ConnectHelperDLLToPlatform.ExceptionInfo;
      Application.persistentDataPath = "/data/data/app.id/files";
      Application.loadedLevelName = "Menu";
      Assert.Equal("'app.id' / Szene: Menu", info.GetAppVersionInfo());

      Assert.Equal("", info.GetAppStateInfo());
      CsApplicationData.Data = new CsApplicationData { AppStartedCount = 3, AppStartTime = DateTime.Now };
      DateTime start = new DateTime(2020, 1, 1);
      CsApplicationData.Data.AllPlayData.Add(("Menu", start, start.AddMinutes(90)));
      // Only the 90-minute section is expected to count, 90 / 60 = 1.5h; the section that ends
      // where that one starts, thirty years earlier, is not counted.
      CsApplicationData.Data.AllPlayData.Add(("Menu", start.AddYears(-30), start));
      Assert.StartsWith("Count=3, Time=1.5h, Running=", info.GetAppStateInfo());

      string id = SystemInfo.deviceUniqueIdentifier;
      Assert.Equal("1A47E90B", "abc".WeakChecksum());
      Assert.Contains("ID: " + id.WeakChecksum(), info.GetMemInfo());
      Assert.DoesNotContain(id, info.GetMemInfo());
      Assert.StartsWith(SystemInfo.operatingSystem + " (LinuxPlayer)", info.GetOsVersionInfo());
    }

    [Fact]
    public void UnwritableLogfileLogsErrorWithoutRecursing()
    {
      // Pointing at a folder that doesn't exist makes the logfile write fail; the test expects the
      // write error in the console and the call to return instead of looping through the log
      // handler.
      Application.persistentDataPath = Path.Combine(dir, "missing");
      UnityEngine.Debug.Log("c");
      Assert.Contains("Fehler beim Schreiben ins Logfile!", console.ToString());
    }

    [Fact]
    public void HelpAddressUsesLowerCaseAppAndLanguage()
    {
      // Expects the app name in lower case and the language segment de.
      Assert.Equal("http://help.example/doc/testapp/de/doc.htm", HelpFilePath.Get());
    }
  }
}
