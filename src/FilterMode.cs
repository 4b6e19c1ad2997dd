/*
 * Three constants: NONE is 0, AND is 1 and OR is 2.
 */
namespace IBM.Data.Tools.db2vcxml
{
  public enum FilterMode
  {
    NONE,
    AND,
    OR
  }
}
