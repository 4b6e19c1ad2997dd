/*
 * Thirteen constants numbered 0 to 12 by order, so inserting one renumbers all later ones.
 */
namespace IBM.Data.Tools.db2vcxml
{
  public enum Options390
  {
    OS390OPTIONS,
    RUNTIMEOPTIONS,
    WLM_ENVIRONMENT,
    STAY_RESIDENT,
    EXTERNAL_SECURITY,
    BUILD_OWNER,
    PRECOMPILE_OPTIONS,
    COMPILE_OPTIONS,
    PRELINK_OPTIONS,
    LINK_OPTIONS,
    BIND_OPTIONS,
    COLLECTION_ID,
    SELECTED_BUILT_UTILITY
  }
}
