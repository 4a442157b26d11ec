/*
 * Holds the current language, German or English, in one shared instance.
 */
namespace LorroMex.Helper.Localization
{
  public enum FmLanguage { De, En }

  public class FmLocalization
  {
    public static FmLocalization Instance { get; } = new FmLocalization();

    public FmLanguage CurrentLanguage { get; set; }
  }
}
