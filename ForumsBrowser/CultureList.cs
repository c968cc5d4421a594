/*
 * Holds every specific culture the system reports, sorted alphabetically by display name.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ForumsBrowser
{
  public class CultureList : List<CultureInfo>
  {
    public CultureList()
      : base(CultureInfo.GetCultures(CultureTypes.SpecificCultures).OrderBy(k => k.DisplayName)) { }
  }
}
