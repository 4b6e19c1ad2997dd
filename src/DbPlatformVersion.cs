/*
 * NONE is 0; the explicit 6 makes the next two members 7 and 8.
 */
namespace IBM.Data.Tools.db2vcxml
{
  public enum DbPlatformVersion
  {
    NONE,
    DB_VERSION_6 = 6,
    DB_VERSION_7,
    DB_VERSION_8,
  }
}
