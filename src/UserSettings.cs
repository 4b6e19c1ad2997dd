/*
 * XmlUtil matches node, description, name, val and type by ToString() against attribute names, so
 * their exact spelling matters.
 */
using System;

namespace IBM.Data.Tools.db2vcxml
{

  public enum UserSettings
  {
    STATEMENTSEP,
    StatementSeparator,
    Installation,
    userOptions, Section, node, Setting, description,
    DBAccess, Editor, val, name, type, FontName, FontSize,
    Environment, MaxRows, CodeGen, UsePrimaryKeys, 
    Settings390, BuildUtility, WLMEnv, PrefetchCache, Timeout,
    MaxRowsToRetrieve

  }
}
