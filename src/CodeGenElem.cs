/*
 * Declares five named constants, numbered 0 through 4 by declaration order.
 */
namespace IBM.Data.Tools.db2vcxml
{
  public enum CodeGenElem
  {
    DB2_OBJECTS,
    DB2_OBJECT,
    OBJECT_CLASS,
    DRAGGED_COLUMNS,
    DRAGGED_COLUMN
  }
}
