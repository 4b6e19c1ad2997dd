/*
 * Loads a settings template, turns it into a settings instance and installs it as the static user
 * settings. It then prints what each setting getter returns, maps server platforms, saves the
 * settings and applies the user font to a form. Every UserSettingsUtil call after the install
 * reads that one shared document, so the install has to come first. The second half reads a
 * connection cache, prints each connection it describes, then strips the passwords and puts them
 * back in the same document.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;

namespace Example
{
  /// <summary>
  /// Does a caller's part: usage is example [settingsTemplate.xml [connectionCache.xml]]; the
  /// samples beside the program stand in for a missing argument.
  /// </summary>
  class Program
  {
    static void Main(string[] args)
    {
      // The sample files are looked up beside the executable rather than in the working directory,
      // so the defaults resolve however the program is started.
      string dir = AppDomain.CurrentDomain.BaseDirectory;
      string templateFile = args.Length > 0 ? args[0] : Path.Combine(dir, "template.xml");
      string cacheFile = args.Length > 1 ? args[1] : Path.Combine(dir, "cache.xml");

      XmlDocument template = new XmlDocument();
      template.Load(templateFile);
      XmlDocument instance;
      // The conversion drops template comments and turns each Section and Setting into an element
      // named by its node attribute, with NLS: ids resolved to text, as the XmlUtil tests expect.
      XmlUtil.fixTemplateToInstance(template, out instance);
      UserSettingsUtil.UserSettingsAsDom = instance;
      Console.WriteLine("Settings: " + UserSettingsUtil.UserSettingsAsXml);

      string text;
      bool flag;
      int number;
      float size;
      // Each getter returns whether the setting was present and valid; on failure the out value
      // holds a fallback, such as 30 for Timeout or -1 for MaxRowsToRetrieve in the tests.
      Console.WriteLine("StatementSeparator: " + UserSettingsUtil.getStatementSeparator(out text) + " " + text);
      Console.WriteLine("Preload: " + UserSettingsUtil.getPreloadSetting(out flag) + " " + flag);
      Console.WriteLine("Timeout: " + UserSettingsUtil.getTimeout(out number) + " " + number);
      Console.WriteLine("BuildUtility: " + UserSettingsUtil.get390BuildUtility(out text) + " " + text);
      Console.WriteLine("WLMEnv: " + UserSettingsUtil.get390WLMEnv(out text) + " " + text);
      Console.WriteLine("UsePrimaryKeys: " + UserSettingsUtil.getUserPrimaryKeyOption(out flag) + " " + flag);
      Console.WriteLine("MaxRows: " + UserSettingsUtil.getMaxRows(out number) + " " + number);
      Console.WriteLine("MaxRowsToRetrieve: " + UserSettingsUtil.getMaxRowsToRetrieve(out number) + " " + number);
      Console.WriteLine("FontName: " + UserSettingsUtil.getFontName(out text) + " " + text);
      Console.WriteLine("FontSize: " + UserSettingsUtil.getFontSize(out size) + " " + size);
      // getUserFont stores the built font in the static userFont field, which is why that field is
      // read only after the call.
      Console.WriteLine("UserFont: " + UserSettingsUtil.getUserFont() + " " + UserSettingsUtil.userFont);

      DbPlatformName platform;
      // The XPath selects the val attribute of every child of DBAccess, and each value is handed
      // to the reverse lookup.
      foreach (XmlNode val in XmlUtil.getXmlNodesForTags(instance, "userOptions/DBAccess/*/@val"))
      {
        Console.WriteLine("Server platform " + val.Value + ": " +
          UserSettingsUtil.getPlatformName(val.Value, out platform) + " " + platform);
      }

      Console.WriteLine("Saved: " + UserSettingsUtil.DoSave() + " to " + FileUtil.getDefaultUserSettingsFile());

      // A child label is added so its font can be compared before and after; in the tests
      // setFontForDialog changes the children and leaves the form's own font alone.
      Form form = new Form();
      Label label = new Label();
      form.Controls.Add(label);
      Console.WriteLine("Label font before: " + label.Font);
      Console.WriteLine("setFontForDialog: " + UserSettingsUtil.setFontForDialog(form));
      Console.WriteLine("Label font after: " + label.Font);

      foreach (ObjectType objectType in new ObjectType[] { ObjectType.TABLE, ObjectType.VIEW, ObjectType.SP, ObjectType.UDF })
      {
        Console.WriteLine(objectType + " is shown as: " + XmlObjectUtil.getObjectTypeDisplayName(objectType));
      }

      XmlDocument cache = new XmlDocument();
      cache.Load(cacheFile);
      // getConnectionNamesFromXml returns an ArrayList, so it is copied to a typed string array
      // before String.Join.
      Console.WriteLine("Connections: " + String.Join(", ", (string[])XmlObjectUtil.getConnectionNamesFromXml(cache.OuterXml).ToArray(typeof(string))));
      foreach (XmlNode connNode in cache.DocumentElement.ChildNodes)
      {
        ModelConn conn = XmlObjectUtil.setModelConnFromNode(connNode);
        Console.WriteLine(conn.ConnName + ": alias " + conn.DatabaseAliasName + ", user " + conn.UserName +
          ", platform " + conn.PlatformName + " " + conn.PlatformVersion + ", owners " + conn.DefaultOwner + "/" +
          conn.DefaultPackageOwner + "/" + conn.DefaultBuildOwner + ", online " + conn.IsOnline +
          ", connection string " + conn.ConnString);
      }

      string passwords;
      Console.WriteLine("removePasswords: " + XmlObjectUtil.removePasswords(ref cache, out passwords));
      Console.WriteLine(cache.OuterXml);
      // The passwords string from removePasswords is the only record of what was stripped, and
      // setPasswords needs it to restore the same document, which is passed by ref.
      Console.WriteLine("setPasswords: " + XmlObjectUtil.setPasswords(passwords, ref cache));
      Console.WriteLine(cache.OuterXml);
    }
  }
}
