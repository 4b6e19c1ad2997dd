/*
 * Ten constants numbered 0 to 9, with NONE as the zero value.
 */
namespace IBM.Data.Tools.db2vcxml
{
  public enum ObjectType
  {
    NONE,
    TABLE,
    VIEW,
    TRIGGER,
    SP,
    UDF,
    SCHEMA,
    TABLEUDF,
    SCALARUDF,
    CONNECTION
  }
}
