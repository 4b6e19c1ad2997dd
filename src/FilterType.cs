/*
 * Four constants, with NONE as 0 and the rest numbered 1 to 3.
 */
namespace IBM.Data.Tools.db2vcxml
{
  public enum FilterType
  {
    NONE,
    NAME,
    SCHEMA,
    LANGUAGE
  }
}
