/*
 * Keeps the app definition and the platform paths together in one static FmAppPath instance.
 * FmAppPath.Data stays null until something assigns it, such as Connect, which replaces it with a
 * new pair on every call.
 */
namespace LorroMex.GameHelper
{
  public interface IFmAppDef
  {
    string AppName { get; }
  }

  public interface IFmAppPathPlattform
  {
    string LogfileDir { get; }
    string SystemAppPath { get; }
    string SystemDataRootPath { get; }
    string UserDataRootPath { get; }
  }

  public class FmAppPath
  {
    public static FmAppPath Data { get; set; }

    public IFmAppDef ApplicationDefs { get; set; }
    public IFmAppPathPlattform Plattform { get; set; }
  }

  /// <summary>
  /// Verbindet die GameHelper-DLL mit der Plattform
  /// </summary>
  public static class ConnectGameHelperDLLToPlatform
  {
    public static void Connect(IFmAppDef appDef, IFmAppPathPlattform appPath)
    {
      FmAppPath.Data = new FmAppPath { ApplicationDefs = appDef, Plattform = appPath };
    }
  }
}
