/*
 * Connects the helpers for an example app, then logs the help path and, as an error, the
 * command-line arguments.
 */
#:project ../src/LorroMex.PlatformHelper.csproj
// Der Teil des Spiels
using LorroMex.GameHelper;
using LorroMex.PlatformHelper;

ConnectHelperDLLsToUnity.Connect(new ExampleAppDef());
UnityEngine.Debug.Log("Hilfe: " + HelpFilePath.Get());
UnityEngine.Debug.LogError(string.Join(" ", args));

class ExampleAppDef : IFmAppDef
{
  public string AppName { get { return "Example"; } }
}
