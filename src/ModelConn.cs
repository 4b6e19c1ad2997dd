/*
 * Holds one cached data connection: the constructor sets every value except IsOnline, and all but
 * that flag are read-only afterwards. The XmlObjectUtil tests fill it from a cache node and write
 * it back to a node.
 */
using System;

using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.DB2
{
  /// <summary>
  /// A data connection as the connection cache stores it.
  /// </summary>
  public class ModelConn
  {
    /// <summary>
    /// The parameter order differs from the property order: the package and build owners come last,
    /// after the connection string, so a positional call must follow this list.
    /// </summary>
    public ModelConn(string connName, string alias, string user, string pwd, string defOwner,
      DbPlatformName platformName, DbPlatformVersion platformVersion, string connString,
      string packageOwner, string buildOwner)
    {
      ConnName = connName;
      DatabaseAliasName = alias;
      UserName = user;
      Password = pwd;
      DefaultOwner = defOwner;
      PlatformName = platformName;
      PlatformVersion = platformVersion;
      ConnString = connString;
      DefaultPackageOwner = packageOwner;
      DefaultBuildOwner = buildOwner;
    }

    public string ConnName { get; }
    public string DatabaseAliasName { get; }
    public string UserName { get; }
    public string Password { get; }
    public string ConnString { get; }
    public DbPlatformName PlatformName { get; }
    public DbPlatformVersion PlatformVersion { get; }
    public string DefaultOwner { get; }
    public string DefaultPackageOwner { get; }
    public string DefaultBuildOwner { get; }
    /// <summary>
    /// This is the only settable property and is left out of the constructor, so a reader has to
    /// set it after construction, as the connection cache round trip expects.
    /// </summary>
    public bool IsOnline { get; set; }
  }
}
