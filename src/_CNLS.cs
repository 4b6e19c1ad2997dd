using System;
using System.Text;

namespace IBM.Data.Tools.db2vutlx
{
  public class _CNLS
  {
    /// <summary>
    /// Returns the name of the system's current text encoding, as an XML declaration takes it.
    /// </summary>
    static public string getXmlEncoding()
    {
      return Encoding.Default.WebName;
    }
  }
}
