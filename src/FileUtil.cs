using System;
using System.IO;

namespace IBM.Data.Tools.db2vutlx
{
  public class FileUtil
  {
    /// <summary>
    /// Returns the path of the user settings file in the user's application-data folder, making
    /// its folder when it is missing.
    /// </summary>
    static public string getDefaultUserSettingsFile()
    {
      string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "db2vcxml");
      Directory.CreateDirectory(dir);
      return Path.Combine(dir, "UserSettings.xml");
    }
  }
}
