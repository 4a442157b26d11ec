using System;
using System.Collections.Generic;
using System.Linq;

namespace LorroMex.GameHelper.Data
{
  /// <summary>
  /// Daten der App: Starts, Startzeit, Spielzeiten
  /// </summary>
  public class CsApplicationData
  {
    public static CsApplicationData Data { get; set; }
    public static bool IsApplicationDataLoaded { get { return Data != null; } }

    public int AppStartedCount { get; set; }
    public DateTime AppStartTime { get; set; }
    public CsAllPlayData AllPlayData { get; } = new CsAllPlayData();
  }

  public class CsAllPlayData : List<(string Level, DateTime Start, DateTime End)>
  {
    /// <summary>
    /// Summe der Abschnitte, die in [from, to) begannen; alle Level bei level == null
    /// </summary>
    public TimeSpan GetPlayTime(string level, DateTime from, DateTime to)
    {
      return TimeSpan.FromTicks(this.Where(p => (level == null || p.Level == level) && p.Start >= from && p.Start < to).Sum(p => (p.End - p.Start).Ticks));
    }
  }
}
