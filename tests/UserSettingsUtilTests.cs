/*
 * Loads settings documents into UserSettingsUtil's static state and checks its getters against
 * present values, missing or malformed values, and the fallbacks they return. It also checks the
 * reverse lookup from a server platform string to the DBAccess entry that names it, saving to the
 * per-user settings file, and applying the configured font to controls and dialogs. Each test
 * calls load first, so cached values from one test cannot leak into the next.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml.Tests
{
  /// <summary>
  /// UserSettingsUtil keeps its document and cached values in static fields, so every test here
  /// starts from a fresh load, and all of them stay in this one class, which xunit runs serially.
  /// </summary>
  public class UserSettingsUtilTests
  {
    /// <summary>
    /// UsePrimaryKeys carries spaces around True, and readsEachSetting expects it to read as true,
    /// so the parse must tolerate that padding.
    /// </summary>
    const string settings = "<userOptions>" +
      "<Editor><StatementSeparator val=\"@\" /></Editor>" +
      "<DBAccess><LUW val=\"DB2/LINUXX8664\" /><OS390 val=\"DB2/MVS\" /><PrefetchCache val=\"True\" />" +
      "<Timeout val=\"45\" /><MaxRows val=\"200\" /><MaxRowsToRetrieve val=\"1000\" /></DBAccess>" +
      "<Settings390><BuildUtility val=\"DSNTPSMP\" /><WLMEnv val=\"WLM1\" /></Settings390>" +
      "<CodeGen><UsePrimaryKeys val=\" True \" /></CodeGen>" +
      "<Environment><FontName val=\"DejaVu Sans\" /><FontSize val=\"10\" /></Environment></userOptions>";

    /// <summary>
    /// The document and the three cached fields are cleared before the new XML is assigned;
    /// otherwise a font, preload flag or timeout cached by an earlier test would be returned
    /// instead of the new values.
    /// </summary>
    static void load(string xml)
    {
      UserSettingsUtil.fileContentsDom = new XmlDocument();
      UserSettingsUtil.userFont = null;
      UserSettingsUtil.userPreLoadSetting = null;
      UserSettingsUtil.userTimeoutSetting = null;
      UserSettingsUtil.UserSettingsAsXml = xml;
    }

    [Fact]
    public void readsEachSetting()
    {
      load(settings);
      string text;
      bool flag;
      int number;
      float size;

      // The XML read back must match the loaded text character for character.
      Assert.Equal(settings, UserSettingsUtil.UserSettingsAsXml);
      Assert.True(UserSettingsUtil.getStatementSeparator(out text));
      Assert.Equal("@", text);
      Assert.True(UserSettingsUtil.getPreloadSetting(out flag) && flag);
      Assert.True(UserSettingsUtil.getTimeout(out number));
      Assert.Equal(45, number);
      Assert.True(UserSettingsUtil.get390BuildUtility(out text));
      Assert.Equal("DSNTPSMP", text);
      Assert.True(UserSettingsUtil.get390WLMEnv(out text));
      Assert.Equal("WLM1", text);
      Assert.True(UserSettingsUtil.getUserPrimaryKeyOption(out flag) && flag);
      Assert.True(UserSettingsUtil.getMaxRows(out number));
      Assert.Equal(200, number);
      Assert.True(UserSettingsUtil.getMaxRowsToRetrieve(out number));
      Assert.Equal(1000, number);
      Assert.True(UserSettingsUtil.getFontName(out text));
      Assert.Equal("DejaVu Sans", text);
      Assert.True(UserSettingsUtil.getFontSize(out size));
      Assert.Equal(10f, size);
      Assert.True(UserSettingsUtil.getUserFont());
      // The built font takes its size from FontSize, so 10 here traces straight from the constant
      // above.
      Assert.Equal(10f, UserSettingsUtil.userFont.Size);
    }

    [Fact]
    public void missingOrBadSettingsGiveDefaults()
    {
      // Each value is present but unusable: a word where a number belongs, an empty number, a
      // non-True flag and a fractional font size.
      load("<userOptions><DBAccess><Timeout val=\"soon\"/><MaxRows val=\"\"/></DBAccess>" +
        "<CodeGen><UsePrimaryKeys val=\"yes\"/></CodeGen><Environment><FontName val=\"DejaVu Sans\"/>" +
        "<FontSize val=\"9.5\"/></Environment></userOptions>");
      string text;
      bool flag;
      int number;
      float size;

      Assert.False(UserSettingsUtil.getStatementSeparator(out text));
      Assert.Null(text);
      Assert.False(UserSettingsUtil.getPreloadSetting(out flag));
      Assert.False(UserSettingsUtil.getTimeout(out number));
      // A timeout that fails to parse falls back to 30, an empty MaxRows to 100, and a missing
      // MaxRowsToRetrieve to -1.
      Assert.Equal(30, number);
      Assert.False(UserSettingsUtil.getMaxRows(out number));
      Assert.Equal(100, number);
      Assert.False(UserSettingsUtil.getMaxRowsToRetrieve(out number));
      Assert.Equal(-1, number);
      // A present but unrecognised value still counts as found: "yes" yields true from the getter
      // with the flag false.
      Assert.True(UserSettingsUtil.getUserPrimaryKeyOption(out flag));
      Assert.False(flag);
      Assert.False(UserSettingsUtil.getFontSize(out size));
      Assert.Equal(9f, size);
      // The font name is valid, but the font size 9.5 failed, so no user font can be built.
      Assert.False(UserSettingsUtil.getUserFont());
    }

    [Fact]
    public void getPlatformNameMapsServerPlatformThroughDBAccess()
    {
      load(settings);
      DbPlatformName platform;

      // The lookup ignores case: the lower-case string still matches the LUW entry's value.
      Assert.True(UserSettingsUtil.getPlatformName("db2/linuxx8664", out platform));
      Assert.Equal(DbPlatformName.UW, platform);
      Assert.True(UserSettingsUtil.getPlatformName("DB2/MVS", out platform));
      Assert.Equal(DbPlatformName.OS390, platform);
      Assert.False(UserSettingsUtil.getPlatformName("DB2/NT", out platform));
      Assert.Equal(DbPlatformName.NONE, platform);
      Assert.False(UserSettingsUtil.getPlatformName("", out platform));

      // A DBAccess child without a val attribute comes before the matching LUW entry, and the
      // lookup is expected to fail even so.
      load("<userOptions><DBAccess><NoVal/><LUW val=\"DB2/NT\"/></DBAccess></userOptions>");
      Assert.False(UserSettingsUtil.getPlatformName("DB2/NT", out platform));
    }

    [Fact]
    public void doSaveWritesTheDefaultUserSettingsFile()
    {
      // A fresh folder under the temp directory is set as XDG_CONFIG_HOME, which .NET on Unix uses
      // for the application-data folder. The save therefore lands where the test can find it and
      // delete it.
      string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
      Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
      load(settings);

      Assert.True(UserSettingsUtil.DoSave());
      string file = FileUtil.getDefaultUserSettingsFile();
      Assert.StartsWith(home, file);
      XmlDocument saved = new XmlDocument();
      saved.Load(file);
      Assert.Equal(settings, saved.OuterXml);
      Directory.Delete(home, true);
    }

    [Fact]
    public void setsTheUserFontOnControlsAndDialogs()
    {
      load(settings);
      Panel panel = new Panel();
      Label label = new Label();
      panel.Controls.Add(label);
      float designSize = label.Font.Size;

      Assert.True(UserSettingsUtil.setFontForControl(panel));
      // The expected size is the label's design size minus 8 plus the configured 10. For example,
      // a design size of d becomes d + 2, and the panel itself gets the same size.
      Assert.Equal(designSize - 8f + 10f, label.Font.Size);
      Assert.Equal(designSize - 8f + 10f, panel.Font.Size);

      Form form = new Form();
      Label child = new Label();
      form.Controls.Add(child);
      Assert.True(UserSettingsUtil.setFontForDialog(form));
      Assert.Equal(designSize - 8f + 10f, child.Font.Size);
      // For a dialog only the children change; the form keeps its design size.
      Assert.Equal(designSize, form.Font.Size);

      Assert.False(UserSettingsUtil.setFontForControl(null));
      // With no font settings, the call fails and the label keeps its design size.
      load("<userOptions/>");
      Label unchanged = new Label();
      Assert.False(UserSettingsUtil.setFontForControl(unchanged));
      Assert.Equal(designSize, unchanged.Font.Size);
    }
  }
}
