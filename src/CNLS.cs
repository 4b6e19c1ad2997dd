using System;
using System.Resources;

namespace IBM.Data.DB2
{
  public class CNLS
  {
    private static ResourceManager strings = new ResourceManager("IBM.Data.Tools.db2vcxml.CNLS", typeof(CNLS).Assembly);

    /// <summary>
    /// Returns the string stored under id in the library's string table (CNLS.resx). An id that
    /// is not in the table throws.
    /// </summary>
    static public string loadString(string id)
    {
      string str = strings.GetString(id);
      if (str == null)
        throw new MissingManifestResourceException("No string with id " + id);
      return str;
    }
  }
}
