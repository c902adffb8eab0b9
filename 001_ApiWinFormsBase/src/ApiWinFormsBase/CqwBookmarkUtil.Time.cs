using System;
using System.Globalization;

namespace ApiWinFormsBase {

  public partial class CqwBookmarkUtil {
    /// <summary>A bookmark time kept as milliseconds since 1970 becomes the local date and time text; other text stays as it is.</summary>
    private static string ParseTimeFromMiliseconds(string sMilliseconds)
    {
      long nMilliseconds;
      if (!long.TryParse(sMilliseconds, NumberStyles.Integer, CultureInfo.InvariantCulture, out nMilliseconds)) {
        return sMilliseconds;
      }
      return new DateTime(1970, 1, 1).AddMilliseconds(nMilliseconds).ToString("G", CultureInfo.CurrentCulture);
    }
  }
}
