/*
 * Static, settable path settings: separator char and temporary directory.
 */
namespace LorroMex.Helper.IO
{
  public static class FmPath
  {
    public static char SeparatorChar { get; set; }
    public static string TempDir { get; set; }
  }
}
