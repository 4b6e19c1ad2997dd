/*
 * Static XML helpers read the inner text of the first node matching an XPath, the outer XML of a
 * match's parent, a node list, or a root attribute by name. fixTemplateToInstance rebuilds a
 * two-level template of sections and options into a new document whose element names and copied
 * attribute values all pass through fixNLSId. fixNLSId swaps an "NLS:" prefixed value for the
 * string loaded by that id. fixNLSIds applies the same swap in place to every attribute of an
 * existing document.
 */
using System;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;



namespace IBM.Data.Tools.db2vcxml
{
  [GuidAttribute("155C4095-C36F-43a8-9907-8014362BC78B")]
  public class XmlUtil : Object
  {
    /// <summary>
    /// Parses the string on every call and returns the inner text of the first node matching
    /// tagName, evaluated from the root element. It returns null when either argument is null or
    /// empty or nothing matches; malformed XML throws, unlike getXmlAttribute.
    /// </summary>
    static public String getTag(String xml, String tagName)
    {
      System.String text = null;

      if (xml != null && xml.Length > 0 && tagName != null && tagName.Length > 0)
      {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        // Clearing the resolver stops external DTDs and entities from being fetched while parsing.
        doc.XmlResolver = null;
        doc.LoadXml(xml);
        if (doc!=null)
        {
          System.Xml.XmlNode node = doc.DocumentElement.SelectSingleNode(tagName);
          if (node!=null)
          {
            text = node.InnerText;
          }
        }
      }
      return text;
    }


    /// <summary>
    /// Does the same lookup as the string overload on an already loaded document, so no parsing
    /// happens; a document with no root element has a null DocumentElement and the call throws.
    /// </summary>
    static public String getTag(System.Xml.XmlDocument doc, String tagName)
    {
      System.String text = null;

      if (doc !=null && tagName != null && tagName.Length > 0)
      {
        System.Xml.XmlNode node = doc.DocumentElement.SelectSingleNode(tagName);
        if (node!=null)
        {
          text = node.InnerText;
        }
      }
      return text;
    }

    /// <summary>
    /// The path is evaluated from the document node, so absolute paths work. Returns the outer XML
    /// of the first match's parent, so a path matching the Setting children of a Section yields the
    /// whole Section markup, or null on no match.
    /// </summary>
    static public System.String getXmlForTags(System.Xml.XmlDocument doc, System.String xPath)
    {
      System.Xml.XmlNodeList nodes = doc.SelectNodes(xPath);
      if (nodes!=null)
      {
        if (nodes.Count>0)
          return nodes[0].ParentNode.OuterXml;
      }
      return null;
    }
  
    /// <summary>
    /// Returns only the first match's inner text, which concatenates the text of all its
    /// descendants; null when nothing matches.
    /// </summary>
    static public System.String getXmlForTag(System.Xml.XmlDocument doc, System.String xPath)
    {
      System.Xml.XmlNode node = doc.SelectSingleNode(xPath);
      if (node!=null)
        return node.InnerText;
      return null;
    }
  
    /// <summary>
    /// Returns SelectNodes' list unchanged, so callers iterate the matches themselves.
    /// </summary>
    static public System.Xml.XmlNodeList getXmlNodesForTags(System.Xml.XmlDocument doc, System.String xPath)
    {
      System.Xml.XmlNodeList nodes = doc.SelectNodes(xPath);

     return nodes;
    }


  /// <summary>
  /// Looks only at the root element's own attributes and returns the first whose name equals
  /// attribName exactly, case-sensitive and including any prefix. Any exception, such as from
  /// malformed XML, is swallowed and yields null, as do null or empty arguments.
  /// </summary>
  static public String getXmlAttribute(String docStr, String attribName)
  {
    System.String value = null;
    
    try
    {
      System.Xml.XmlDocument doc;
      doc = new System.Xml.XmlDocument();
      doc.XmlResolver = null;
      
      if (docStr != null && docStr.Length > 0 && 
          attribName !=null && attribName.Length > 0)
      {
        doc.LoadXml(docStr);
        System.Xml.XmlAttributeCollection elemAttribs; 
          
        elemAttribs = doc.DocumentElement.Attributes;

        System.Collections.IEnumerator myEnumerator = elemAttribs.GetEnumerator();
        System.Xml.XmlAttribute attrib;
        while (myEnumerator.MoveNext())
        {
          attrib = (System.Xml.XmlAttribute) myEnumerator.Current;

          if (attrib.Name.Equals(attribName))
          {
            value = attrib.Value;
            break;
          }
        }
      }
    }
    catch
    {

    }
    return value;
  }
      
      /// <summary>
      /// Builds fixedDoc from scratch: an XML declaration, a shallow copy of inDoc's root, then one
      /// element per section child named by its node attribute, holding one child element per
      /// option named the same way. Only description and name carry over onto sections, and
      /// description, val and type onto options. For example, a section with node="Editor" holding
      /// an option with node="FontSize" val="10" becomes &lt;Editor&gt;&lt;FontSize val="10"
      /// /&gt;&lt;/Editor&gt; under the root.
      /// </summary>
      static public bool fixTemplateToInstance(System.Xml.XmlDocument inDoc, out System.Xml.XmlDocument fixedDoc)
    {
      bool ret = false;
      fixedDoc = new System.Xml.XmlDocument();
      string enc = IBM.Data.Tools.db2vutlx._CNLS.getXmlEncoding();
      // Falls back to ISO-8859-1 when no encoding comes back; the empty third argument leaves
      // standalone out of the declaration.
      if ((enc==null) || (enc.Length == 0))
        enc ="ISO-8859-1";
      XmlDeclaration xmldecl;
      xmldecl = fixedDoc.CreateXmlDeclaration("1.0", enc, "");
      if (xmldecl!=null)
        fixedDoc.AppendChild(xmldecl);

      XmlNode root;
      // Imported without children because deep is false, so only the elements built below end up
      // inside the root.
      root = fixedDoc.ImportNode(inDoc.DocumentElement, false);
      if (root!=null)
        fixedDoc.AppendChild(root);
      if ((fixedDoc!=null) && (inDoc!=null))
      {
        XmlNode section = inDoc.DocumentElement.FirstChild;
        XmlElement node = null;
        string val;
        while (section !=null)
        {
          XmlAttributeCollection secNodeAttribs; 
          secNodeAttribs = section.Attributes;
          // Attributes are handled in document order, so node must come before description and
          // name on a section; otherwise the earlier ones attach to the previous section's element
          // or are dropped. A comment or text node has no attributes and adds nothing.
          if (secNodeAttribs != null)
          foreach (XmlAttribute attrib in secNodeAttribs)
          {
            if (attrib.Name.Equals(UserSettings.node.ToString()))
            {
              // A node value that fails fixNLSId, such as an empty one, creates no element and
              // leaves node at the previous section's element, so this section's attributes and
              // options land there. A value that is not a valid XML name makes CreateElement throw
              // out of the method.
              if (fixNLSId(attrib.Value, out val))
              {
                node = fixedDoc.CreateElement(val);
                if (node!=null)
                root.AppendChild(node);
              }
            }
            if (attrib.Name.Equals(UserSettings.description.ToString()))
            {
              if ((node!=null) && (fixNLSId(attrib.Value, out val)))
              {  
                XmlAttribute temp = fixedDoc.CreateAttribute(attrib.Name);
                temp.Value = val;
                node.Attributes.Append(temp);
              }
            }
            if (attrib.Name.Equals(UserSettings.name.ToString()))
            {
              if ((node!=null) && (fixNLSId(attrib.Value, out val)))
              {
                XmlAttribute temp = fixedDoc.CreateAttribute(attrib.Name);
                temp.Value = val;
                node.Attributes.Append(temp);
              }
            }
          }
          if (section.FirstChild!=null)
          {
            XmlNode optNode = section.FirstChild;
            // Reset per section so options never attach to an element from an earlier section.
            // Within one section it carries over from option to option, so an option without a
            // usable node attribute adds its description, val and type to the previous option's
            // element.
            XmlElement optdata = null;

            while (optNode !=null)
            {
              XmlAttributeCollection optNodeAttribs; 
              optNodeAttribs = optNode.Attributes;
              if (optNodeAttribs != null)
              foreach (XmlAttribute attrib in optNodeAttribs)
              {
                if (attrib.Name.Equals(UserSettings.node.ToString()))
                {
                  if (fixNLSId(attrib.Value, out val))
                  {
                    optdata = fixedDoc.CreateElement(val);
                    // When the section produced no element, the option element is still created
                    // but never attached, so it and its attributes are lost.
                    if ((optdata!=null)&&(node!=null))
                      node.AppendChild(optdata);
                  }
                }
                if (attrib.Name.Equals(UserSettings.description.ToString()))
                {
                  if ((optdata!=null) && (fixNLSId(attrib.Value, out val)))
                  {  
                    XmlAttribute temp = fixedDoc.CreateAttribute(attrib.Name);
                    temp.Value = val;
                    optdata.Attributes.Append(temp);
                  }
                }
                if (attrib.Name.Equals(UserSettings.val.ToString()))
                {
                  // An empty val fails fixNLSId, so the attribute is left out rather than written
                  // empty.
                  if ((optdata!=null) && (fixNLSId(attrib.Value, out val)))
                  {
                    // Append replaces an existing attribute of the same name, so when several
                    // options write onto one element the last val wins.
                    XmlAttribute temp = fixedDoc.CreateAttribute(attrib.Name);
                    temp.Value = val;
                    optdata.Attributes.Append(temp);
                  }
                }
                if (attrib.Name.Equals(UserSettings.type.ToString()))
                {
                  if ((optdata!=null) && (fixNLSId(attrib.Value, out val)))
                  {
                    XmlAttribute temp = fixedDoc.CreateAttribute(attrib.Name);
                    temp.Value = val;
                    optdata.Attributes.Append(temp);
                  }
                }
              }
            optNode = optNode.NextSibling;
            }
          }
          section = section.NextSibling;
        }
        ret = true;
      }
      return ret;
    }

      /// <summary>
      /// Returns false with fixedStr null for null or empty input, and false when the lookup
      /// throws, with fixedStr then holding the input; otherwise it returns true. Example: "Editor"
      /// passes through unchanged, "NLS:" followed by an id becomes loadString's result for that
      /// id, and "NLS:" alone is kept as is because the id is empty.
      /// </summary>
      static public bool fixNLSId( string strToFix, out string fixedStr)
    {
      bool ret = false;
      fixedStr = null;
      try
      {
        if ((strToFix != null) && (strToFix.Length > 0))
        {
          fixedStr = strToFix;
          if (strToFix.StartsWith("NLS:"))
          {
            String strId = strToFix.Substring("NLS:".Length);
            if ((strId!=null) && (strId.Length>0))
            {
              fixedStr = IBM.Data.DB2.CNLS.loadString(strId);
            }
          }
          ret = true;
        }
      }
      catch
      {
        ret = false;
      }
      return ret;
    }

      /// <summary>
      /// Passes every attribute value in the document through fixNLSId and takes its result where
      /// the lookup succeeds, so an id that does not resolve keeps its text. Always returns true.
      /// </summary>
      static public bool fixNLSIds(ref System.Xml.XmlDocument userSettingsInstance)
      {
        string val;
        if (userSettingsInstance != null)
        {
          // "//@*" selects every attribute at any depth, the root element's included; an empty
          // value fails fixNLSId and is left untouched.
          foreach (XmlAttribute attrib in userSettingsInstance.SelectNodes("//@*"))
          {
            if (fixNLSId(attrib.Value, out val))
              attrib.Value = val;
          }
        }
        return true;
      }
  }
}
