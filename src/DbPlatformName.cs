/*
 * Declares eight named constants; NONE is 0 and the rest count up to 7.
 */
namespace IBM.Data.Tools.db2vcxml
{
  public enum DbPlatformName
  {
    NONE,
    UW,
    OS390,
    AS400,
    AIX,
    LINUX,
    SOLARIS,
    LUW
  }
}
