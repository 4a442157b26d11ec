/*
 * Holds one static flag that chooses standard XML serialization.
 */
namespace LorroMex.Helper.Serialisation
{
  public static class FmXmlSerializer
  {
    public static bool UseStandardMicrosoftSerialization { get; set; }
  }
}
