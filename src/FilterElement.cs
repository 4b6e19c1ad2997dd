using System;
using System.Collections;

using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.DB2
{
  /// <summary>
  /// One test of a filter: what it tests, its criteria and the values it compares with.
  /// </summary>
  public class FilterElement
  {
    public FilterElement(FilterType filterType, string criteria, ArrayList values)
    {
      FilterType = filterType;
      Criteria = criteria;
      Values = values;
    }

    public FilterType FilterType { get; }
    public string Criteria { get; }
    public ArrayList Values { get; }
  }
}
