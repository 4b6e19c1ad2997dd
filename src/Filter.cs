using System;
using System.Collections;

using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.DB2
{
  /// <summary>
  /// A filter on the objects of a connection: its elements, combined by Mode.
  /// </summary>
  public class Filter
  {
    public FilterMode Mode { get; set; }
    public ArrayList FilterElements { get; set; }
  }
}
