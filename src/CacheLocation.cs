/*
 * Declares four named constants, valued 0 through 3 in declaration order.
 */
namespace IBM.Data.Tools.db2vcxml
{
  public enum CacheLocation
  {
    APPDATA,
    USERPROFILE,
    SystemDrive,
    USERNAME
  }
}
