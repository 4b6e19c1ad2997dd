/*
 * Holds one process-wide XML document of user options and answers typed lookups against it. Each
 * lookup builds an XPath of the form userOptions/Section/Setting and reads that element's val
 * attribute. Content arrives through the UserSettingsAsXml or UserSettingsAsDom setters and is
 * written back by DoSave. Each getter returns true only when a non-empty value was found and
 * converted, and otherwise leaves a fixed default in its out parameter. The preload and timeout
 * strings and the built user font are kept in static fields after the first successful read, so
 * replacing the document later does not refresh them; the font helpers rescale a control tree
 * against an 8-point base.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
  [GuidAttribute("AA463249-DD05-4a3a-B280-1C11197209A9")]
  public class UserSettingsUtil
  {
    /// <summary>
    /// Point size that control fonts are treated as designed at; _changeTheFont adds the user size
    /// minus this base to each control's current size.
    /// </summary>
    public const float BASE_FONT_SIZE = 8f;
    /// <summary>
    /// The single shared document every getter queries. It starts empty, so every lookup finds
    /// nothing and returns its default until content is loaded.
    /// </summary>
    public static XmlDocument fileContentsDom = new XmlDocument();
    /// <summary>
    /// Enum ToString yields the member name, so this is the root element name used as the first
    /// XPath step by the getters below.
    /// </summary>
    public static string commonXpath = UserSettings.userOptions.ToString();
    /// <summary>
    /// Cache filled by getUserFont; once set, getUserFont returns true without reading the document
    /// again.
    /// </summary>
    public static Font userFont = null;
    public static string userPreLoadSetting = null;
    public static string userTimeoutSetting = null;

    /// <summary>
    /// Separate trace objects per area; the numeric arguments are passed through to CTrace
    /// unchanged.
    /// </summary>
    private static CTrace traceMethodX = new CTrace();
    private static CTrace tracePreload = new CTrace();
    private static CTrace traceTimeout = new CTrace();
    private static CTrace tracePlatformName = new CTrace();

    #region Public Static Methods
    /// <summary>
    /// Writes the shared document to the path from FileUtil.getDefaultUserSettingsFile; there is no
    /// catch, so an exception from Save reaches the caller.
    /// </summary>
    public static bool DoSave()
    {
      bool result = false;

      if (null != UserSettingsAsDom)
      {
        string file = FileUtil.getDefaultUserSettingsFile();

        UserSettingsAsDom.Save(file);
        result = true;
      }
      return result;
    }

    public static XmlDocument UserSettingsAsDom
    {
      // Replaces the shared document object itself rather than copying into it, and leaves the
      // preload, timeout and font caches untouched.
      set
      {
        traceMethodX.enter("Set - UserSettingsAsDom", CTrace.traceComponents.xmlC, CTrace.traceFlowEvents.enumC, "userSettingsUtil.cs", 20);
        fileContentsDom = value;
        traceMethodX.xml(22, fileContentsDom.OuterXml);
        traceMethodX.exit(27, 0);
      }
      get
      {
        traceMethodX.enter("Get - UserSettingsAsDom", CTrace.traceComponents.xmlC, CTrace.traceFlowEvents.enumC, "userSettingsUtil.cs", 30);
        traceMethodX.xml(25, fileContentsDom.OuterXml);
        traceMethodX.exit(37, 0);
        return fileContentsDom;
      }
    }
    public static string UserSettingsAsXml
    {
      set
      {
        traceMethodX.enter("Set - UserSettingsAsXml", CTrace.traceComponents.xmlC, CTrace.traceFlowEvents.enumC, "userSettingsUtil.cs", 20);
        // A null or empty string leaves the current document as it is; malformed XML makes LoadXml
        // throw out of this setter, since nothing catches it.
        if (value != null && value.Length > 0)
        {
          fileContentsDom.LoadXml(value);
          traceMethodX.xml(23, value);
        }
        traceMethodX.exit(25, 0);
      }

      get
      {
        traceMethodX.enter("Get - UserSettingsAsXml", CTrace.traceComponents.xmlC, CTrace.traceFlowEvents.enumC, "userSettingsUtil.cs", 10);
        string result = null;
        if (null != fileContentsDom)
        {
          result = fileContentsDom.OuterXml;
        }
        traceMethodX.xml(12, result);
        traceMethodX.exit(15, 0);
        return result;
      }
    }

    /// <summary>
    /// Maps a server platform string to a DbPlatformName through children of userOptions/DBAccess:
    /// the element name is the platform name and its val attribute holds the server string. For
    /// example, with a child Foo val="abc", input "ABC" matches case-insensitively and "Foo" goes
    /// to XmlObjectUtil.getPlatformNameFromString. Returns true only when that yields a value other
    /// than NONE.
    /// </summary>
    public static bool getPlatformName(string actualServerPlatform, out DbPlatformName platformName)
    {
      tracePlatformName.enter("getPlatformName", CTrace.traceComponents.xmlC, CTrace.traceFlowEvents.enumC, "userSettingsUtil.cs", 200);
      bool result = false;
      platformName = DbPlatformName.NONE;

      if (actualServerPlatform == null || actualServerPlatform.Length == 0)
      {
        return result;
      }

      try
      {
        //We need to get to the DBAccess node to see if a specific setting 
        // has occurred for an alternate platform name
        string xpath = "userOptions/" + UserSettings.DBAccess.ToString();

        XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);

        //Assuming we found the docNode, walk through all the children looking for a match
        // on actualServerPlatform
        if (docNode != null)
        {
          // Children without attributes, such as text or comment nodes, have null Attributes and
          // are skipped.
          foreach (XmlNode childNode in docNode.ChildNodes) 
          {
            //  Find the node with the val Attribute that matches the 
            // actual server platform
            if (childNode.Attributes != null) 
            {
              // An element child that has no val attribute makes the indexer return null, so
              // reading Value throws. The catch below then ends the whole search with false.
              string val = childNode.Attributes[UserSettings.val.ToString()].Value;
                  
              if (val != null && val.Length > 0 && String.Compare(val, actualServerPlatform, true) == 0)
              {
                //This is the guy, grab the DBPlatformName from the element name
                val = childNode.Name;
                if (val != null && val.Length > 0)
                {
                  platformName = XmlObjectUtil.getPlatformNameFromString(val);
                }
                // A match whose element name maps to NONE does not stop the loop, so a later child
                // can still match.
                if (DbPlatformName.NONE != platformName)
                {
                  //We found a rec that matches, exit out
                  result = true;
                  break;   
                }
              }
            }  //END - if there's an attribute
          }  //END- for each node
        }
      }
      catch (Exception)
      {
        result = false;
      }
      // Whatever path was taken, true survives only with a mapped platform name.
      if (DbPlatformName.NONE == platformName)
      {
      	result = false;
      }
      tracePlatformName.text(205, platformName.ToString());
      tracePlatformName.exit(210, 0);
      return result;
    }

    /// <summary>
    /// Reads userOptions/Editor/StatementSeparator. The val text is returned as is, so any
    /// non-empty string counts as found.
    /// </summary>
    public static bool getStatementSeparator(out string statementSeparator)
    {
      traceMethodX.enter("getStatementSeparator", CTrace.traceComponents.xmlC,
        CTrace.traceFlowEvents.enumC,
        "userSettingsUtil.cs", 40);
      bool result = false;
      statementSeparator = null;

      try
      {
        string xpath = commonXpath + "/" + UserSettings.Editor.ToString() + "/" +
          UserSettings.StatementSeparator.ToString();

        XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
        string xml = "";

        if (null != docNode)
        {
          xml = docNode.OuterXml;
          if (null != xml && xml.Length > 0)
          {
            statementSeparator = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
            if (null != statementSeparator && statementSeparator.Length > 0)
            {
              result = true;
            }
          }
        }
      }
      catch (Exception)
      {
        result = false;
      }
      traceMethodX.text(45, statementSeparator);
      traceMethodX.exit(47, 0);
      return result;
    }

    /// <summary>
    /// Uses the cached text when present, and otherwise reads userOptions/DBAccess/PrefetchCache
    /// and caches its val. Convert.ToBoolean accepts only "true" or "false" in any letter case,
    /// ignoring surrounding white space.
    /// </summary>
    public static bool getPreloadSetting(out bool bPreload)
    {
      tracePreload.enter("getPreloadSetting", CTrace.traceComponents.xmlC,
        CTrace.traceFlowEvents.enumC,
        "userSettingsUtil.cs", 100);
      bool result = false;
      bPreload = false;

      // This branch is outside the try, so a conversion failure on the cached text reaches the
      // caller.
      if (null != userPreLoadSetting && userPreLoadSetting.Length > 0)
      {
        result = true;
        bPreload = System.Convert.ToBoolean(userPreLoadSetting);
      }
      else
      {
        try
        {
          string xpath = commonXpath + "/" + UserSettings.DBAccess.ToString() + "/" + 
            UserSettings.PrefetchCache.ToString();
          XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
          string xml = "";

          if (null != docNode)
          {
            xml = docNode.OuterXml;
            if (null != xml && xml.Length > 0)
            {
              // The text is cached before it is converted; the catch below undoes this when the
              // conversion fails.
              userPreLoadSetting = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
              if (null != userPreLoadSetting && userPreLoadSetting.Length > 0)
              {
                bPreload = System.Convert.ToBoolean(userPreLoadSetting);
                result = true;
              }
            }
          }
        }
        catch (Exception)
        {
          result = false;
          // Text that did not convert is not kept, so the next call reads the document again.
          userPreLoadSetting = null;
        }
      }
      tracePreload.text(102, bPreload.ToString());
      tracePreload.exit(104, 0);
      return result;
    }

    /// <summary>
    /// Same cache-then-document pattern as getPreloadSetting, using userOptions/DBAccess/Timeout.
    /// The out value is 30 unless conversion succeeds: "abc" throws FormatException and
    /// "99999999999" throws OverflowException, and both leave 30 with a false result.
    /// </summary>
    public static bool getTimeout(out int timeout)
    {
      traceTimeout.enter("getTimeout", CTrace.traceComponents.xmlC,
        CTrace.traceFlowEvents.enumC,
        "userSettingsUtil.cs", 100);
      bool result = false;
      // Assigned before any lookup so that every failure path leaves this default.
      timeout = 30;

      if (null != userTimeoutSetting && userTimeoutSetting.Length > 0)
      {
        result = true;
        timeout = System.Convert.ToInt32(userTimeoutSetting);
      }
      else
      {
        try
        {
          string xpath = commonXpath + "/" + UserSettings.DBAccess.ToString() + "/" +
            UserSettings.Timeout.ToString();
          XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
          string xml = "";

          if (null != docNode)
          {
            xml = docNode.OuterXml;
            if (null != xml && xml.Length > 0)
            {
              userTimeoutSetting = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
              if (null != userTimeoutSetting && userTimeoutSetting.Length > 0)
              {
                timeout = System.Convert.ToInt32(userTimeoutSetting);
                result = true;
              }
            }
          }
        }
        catch (Exception)
        {
          result = false;
          // Text that did not convert is not kept, so the next call reads the document again.
          userTimeoutSetting = null;
        }
      }
      traceTimeout.text(102, timeout.ToString());
      traceTimeout.exit(104, 0);
      return result;
    }

    /// <summary>
    /// Reads userOptions/Settings390/BuildUtility; any non-empty val is returned unchanged.
    /// </summary>
    public static bool get390BuildUtility(out string buildUtility)
    {
      traceMethodX.enter("get390BuildUtility", CTrace.traceComponents.xmlC,
        CTrace.traceFlowEvents.enumC,
        "userSettingsUtil.cs", 100);
      bool result = false;
      buildUtility = null;

      try
      {
        string xpath = commonXpath + "/" + UserSettings.Settings390.ToString() + "/" +
          UserSettings.BuildUtility.ToString();

        XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
        string xml = "";

        if (null != docNode)
        {
          xml = docNode.OuterXml;
          if (null != xml && xml.Length > 0)
          {
            buildUtility = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
            if (null != buildUtility && buildUtility.Length > 0)
            {
              result = true;
            }
          }
        }
      }
      catch (Exception)
      {
        result = false;
      }
      traceMethodX.text(105, buildUtility);
      traceMethodX.exit(107, 0);
      return result;
    }

  	/// <summary>
  	/// Reads userOptions/Settings390/WLMEnv; any non-empty val is returned unchanged.
  	/// </summary>
  	public static bool get390WLMEnv(out string wlmEnv)
  	{
      traceMethodX.enter("get390WLMEnv", CTrace.traceComponents.xmlC,
        CTrace.traceFlowEvents.enumC,
        "userSettingsUtil.cs", 110);
      bool result = false;
      wlmEnv = null;

      try
      {
        string xpath = commonXpath + "/" + UserSettings.Settings390.ToString() + "/" + 
          UserSettings.WLMEnv.ToString();
        XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
        string xml = "";

        if (null != docNode)
        {
          xml = docNode.OuterXml;
          if (null != xml && xml.Length > 0)
          {
            wlmEnv = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
            if (null != wlmEnv && wlmEnv.Length > 0)
            {
              result = true;
            }
          }
        }
      }
      catch (Exception)
      {
        result = false;
      }
      traceMethodX.text(115, wlmEnv);
      traceMethodX.exit(117, 0);
      return result;
  	}

    /// <summary>
    /// Reads userOptions/CodeGen/UsePrimaryKeys. Any non-empty val yields true as the result, but
    /// only text equal to TRUE after trimming and upper-casing sets the flag. For example, " true "
    /// sets it, while "yes" returns true with the flag false.
    /// </summary>
    public static bool getUserPrimaryKeyOption(out bool usePrimaryKeys)
    {
      traceMethodX.enter("getUserPrimaryKeyOption", CTrace.traceComponents.xmlC,
        CTrace.traceFlowEvents.enumC,
        "userSettingsUtil.cs", 60);
      bool result = false;
      usePrimaryKeys = false;

      try
      {
        string xpath = commonXpath + "/" + UserSettings.CodeGen.ToString() + "/" + 
          UserSettings.UsePrimaryKeys.ToString();

        XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
        string xml = "";

        if (null != docNode)
        {
          xml = docNode.OuterXml;
          if (null != xml && xml.Length > 0)
          {
            string val = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
            if (null != val && val.Length > 0)
            {
              if (val.Trim().ToUpper().Equals("TRUE"))
              {
                usePrimaryKeys = true;
              }
              result = true;
            }
          }
        }
      }
      catch (Exception)
      {
        result = false;
      }
      traceMethodX.text(65, usePrimaryKeys.ToString());
      traceMethodX.exit(67, 0);
      return result;
    }

    /// <summary>
    /// Builds the font once from the FontName and FontSize settings and caches it. If either
    /// setting is missing or the Font constructor throws, userFont stays null, so the next call
    /// tries again.
    /// </summary>
    public static bool getUserFont()
    {
      bool result = false;
      string fontName = null;
      float fontSize = 0;

      try
      {
        if (null == userFont)
        {
          if (getFontName(out fontName))
          {
            if (getFontSize(out fontSize))
            {
              if (null != fontName && fontName.Length > 0 && fontSize > 0)
              {
                userFont = new Font(fontName, fontSize);

                result = true;
              }
            }
          }
        }
        else
        {
          result = true;		// if user font is not null return true and don't do anything
        }
      }
      catch (Exception)
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Reads userOptions/Environment/FontSize. The text is parsed with ToInt32 although the out
    /// value is a float, so "9.5" throws FormatException and the result is false with the size left
    /// at 9.
    /// </summary>
    public static bool getFontSize(out float fontSize)
    {
      bool result = false;
      fontSize = 9;
      string strFontSize = null;

      try
      {
        string xpath = commonXpath + "/" + UserSettings.Environment.ToString() + "/" + 
          UserSettings.FontSize.ToString();
        XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
        string xml = "";

        if (null != docNode)
        {
          xml = docNode.OuterXml;
          if (null != xml && xml.Length > 0)
          {
            strFontSize = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
            if (null != strFontSize && strFontSize.Length > 0)
            {
              fontSize = Convert.ToInt32(strFontSize);
              result = true;
            }
          }
        }
      }
      catch (Exception)
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Reads userOptions/Environment/FontName; any non-empty val counts as found, and the name is
    /// not checked against installed fonts here.
    /// </summary>
    public static bool getFontName(out string fontName)
    {
      bool result = false;
      fontName = null;

      try
      {
        string xpath = commonXpath + "/" + UserSettings.Environment.ToString() + "/" + 
          UserSettings.FontName.ToString();
        XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
        string xml = "";

        if (null != docNode)
        {
          xml = docNode.OuterXml;
          if (null != xml && xml.Length > 0)
          {
            fontName = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
            if (null != fontName && fontName.Length > 0)
            {
              result = true;
            }
          }
        }
      }
      catch (Exception)
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Reads userOptions/DBAccess/MaxRows, with 100 when the setting is missing or not an integer.
    /// </summary>
    public static bool getMaxRows(out int maxRows)
    {
      bool result = false;
      maxRows = 100;
      string strMaxRows = null;

      try
      {
        string xpath = commonXpath + "/" + UserSettings.DBAccess.ToString() + "/" +
          UserSettings.MaxRows.ToString();
        XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
        string xml = "";

        if (null != docNode)
        {
          xml = docNode.OuterXml;
          if (null != xml && xml.Length > 0)
          {
            strMaxRows = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
            if (null != strMaxRows && strMaxRows.Length > 0)
            {
              maxRows = Convert.ToInt32(strMaxRows);
              result = true;
            }
          }
        }
      }
      catch (Exception)
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Reads userOptions/DBAccess/MaxRowsToRetrieve; the out value is -1 when the setting is
    /// missing or not an integer.
    /// </summary>
    public static bool getMaxRowsToRetrieve(out int maxRows)
    {
      bool result = false;
      maxRows = -1;
      string strMaxRows = null;

      try
      {
        string xpath = commonXpath + "/" + UserSettings.DBAccess.ToString() + "/" +
          UserSettings.MaxRowsToRetrieve.ToString();
        XmlNode docNode = fileContentsDom.SelectSingleNode(xpath);
        string xml = "";

        if (null != docNode)
        {
          xml = docNode.OuterXml;
          if (null != xml && xml.Length > 0)
          {
            strMaxRows = XmlUtil.getXmlAttribute(xml, UserSettings.val.ToString());
            if (null != strMaxRows && strMaxRows.Length > 0)
            {
              maxRows = Convert.ToInt32(strMaxRows);
              result = true;
            }
          }
        }
      }
      catch (Exception)
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Reads the name and size from the document again on each call rather than from userFont. New
    /// size = current size − 8 + user size; for example, an 8.25-point label with user size 10
    /// becomes 10.25, and the style is kept. Any exception, such as a size that ends up zero or
    /// negative, is swallowed and leaves the control's font unchanged.
    /// </summary>
    static private void _changeTheFont(Control ctl)
    {
      string fontName = null;
      float fontSize = 0;

      try
      {
        if (getFontName(out fontName) && getFontSize(out fontSize))
        {
          Font tmpfont = null;

          if (null != ctl.Font)
          {
            // Applying this twice to the same control adds the offset twice: with user size 10, an
            // 8-point control goes to 10 and then to 12.
            tmpfont = new Font(fontName, ctl.Font.Size - BASE_FONT_SIZE + fontSize, ctl.Font.Style);
          }
          if (null != tmpfont)
            ctl.Font = tmpfont;
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Depth-first over descendants: each child's own children are rescaled before the child
    /// itself. The control passed in is not rescaled here, and any exception stops the walk
    /// silently.
    /// </summary>
    public static void _setFontForControl(Control control)
    {
      try
      {
        if (
          (null != control) 
          && (null != control.Controls)
          && (0 != control.Controls.Count)
          )
        {
          foreach (Control ctrl in control.Controls)
          {
            _setFontForControl(ctrl);

            _changeTheFont(ctrl);
          }
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Passes update = true, so the top control is rescaled along with all its descendants.
    /// </summary>
    public static bool setFontForControl(Control control)
    {
      return __setFontForControl(control, true);
    }
    /// <summary>
    /// userFont only acts as a gate: it must be buildable from the settings, but the sizes applied
    /// come from reading the document again in _changeTheFont. Returns false for a null control or
    /// when no user font can be built.
    /// </summary>
    public static bool __setFontForControl(Control control, bool update)
    {
      bool result = false;

      if (null == control)
      {
        return result;
      }

      try
      {
        if (getUserFont() && null != userFont)
        {
          UserSettingsUtil._setFontForControl(control);
          if (update)
          {
            _changeTheFont(control);
          }
          result = true;
        }
      }
      catch (Exception)
      {
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Passes update = false, so the form's own font is left as it is and only the controls it
    /// contains are rescaled.
    /// </summary>
    public static bool setFontForDialog(Form form)
    {
      return __setFontForControl(form, false);
    }
    #endregion  
  }
}
