/*
 * Checks XmlUtil's readers of tags, attributes and node sets against a small document, and its
 * conversion of a settings template into an instance. The conversion resolves NLS: ids to library
 * strings and leaves unknown ids as written.
 */
using System;
using System.Xml;
using Xunit;

using IBM.Data.Tools.db2vcxml;

// Mono's runtime can crash when test classes load types on several threads at once, so the
// classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IBM.Data.Tools.db2vcxml.Tests
{
  public class XmlUtilTests
  {
    [Fact]
    public void readsValuesOutOfXml()
    {
      string xml = "<root a=\"1\" A=\"2\"><Editor><Sep val=\";\">x</Sep><Other/></Editor></root>";
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(xml);

      // Paths are relative to the root element, so "Sep" alone does not match; an empty string
      // gives null.
      Assert.Equal("x", XmlUtil.getTag(xml, "Editor/Sep"));
      Assert.Null(XmlUtil.getTag(xml, "Sep"));
      Assert.Null(XmlUtil.getTag("", "Editor"));
      // The document overload returns the element's text, which here is just the "x" inside Sep.
      Assert.Equal("x", XmlUtil.getTag(doc, "Editor"));
      // This reader expects the path to start with the root element's name, unlike getTag.
      Assert.Equal("x", XmlUtil.getXmlForTag(doc, "root/Editor/Sep"));
      Assert.Null(XmlUtil.getXmlForTag(doc, "Editor/Sep"));
      // The result is the Editor element itself with both children, not a list of the matched
      // nodes.
      Assert.Equal("<Editor><Sep val=\";\">x</Sep><Other /></Editor>", XmlUtil.getXmlForTags(doc, "root/Editor/*"));
      Assert.Null(XmlUtil.getXmlForTags(doc, "root/Missing"));
      Assert.Equal(2, XmlUtil.getXmlNodesForTags(doc, "root/Editor/*").Count);
      // Attribute names are case-sensitive: "A" reads 2, not the 1 on "a".
      Assert.Equal("2", XmlUtil.getXmlAttribute(xml, "A"));
      Assert.Null(XmlUtil.getXmlAttribute(xml, "b"));
      // On malformed XML the attribute reader returns null while getTag throws XmlException.
      Assert.Null(XmlUtil.getXmlAttribute("<root", "a"));
      Assert.Throws<XmlException>(() => XmlUtil.getTag("<root", "a"));
    }

    [Fact]
    public void turnsTemplateIntoInstanceWithNLSIdsResolved()
    {
      XmlDocument template = new XmlDocument();
      template.LoadXml("<userOptions version=\"1\"><!-- sections --><Section node=\"Editor\" description=\"NLS:SPS\">" +
        "<!-- options --><Setting node=\"StatementSeparator\" val=\"@\" description=\"NLS:TABLES\" type=\"string\"/>" +
        "</Section></userOptions>");
      XmlDocument instance;

      Assert.True(XmlUtil.fixTemplateToInstance(template, out instance));
      // Comments are dropped, each node attribute becomes the element name, NLS: descriptions
      // become text, and other attributes such as version, val and type are kept.
      Assert.Equal("<userOptions version=\"1\"><Editor description=\"Stored Procedures\">" +
        "<StatementSeparator val=\"@\" description=\"Tables\" type=\"string\" /></Editor></userOptions>",
        instance.DocumentElement.OuterXml);
    }

    [Fact]
    public void fixNLSIdResolvesOnlyKnownIds()
    {
      string val;
      Assert.True(XmlUtil.fixNLSId("NLS:FUNCTIONS", out val));
      Assert.Equal("Functions", val);
      // A bare prefix and text without the prefix pass through unchanged and count as success;
      // only an unknown id or an empty string fails.
      Assert.True(XmlUtil.fixNLSId("NLS:", out val));
      Assert.Equal("NLS:", val);
      Assert.True(XmlUtil.fixNLSId("plain", out val));
      Assert.Equal("plain", val);
      Assert.False(XmlUtil.fixNLSId("NLS:NOSUCHID", out val));
      Assert.False(XmlUtil.fixNLSId("", out val));
    }

    [Fact]
    public void fixNLSIdsResolvesEveryAttributeOfTheDocument()
    {
      XmlDocument doc = new XmlDocument();
      doc.LoadXml("<userOptions><Editor description=\"NLS:TABLES\"><X val=\"NLS:SPS\" type=\"NLS:NOSUCHID\"/></Editor></userOptions>");

      // The call succeeds even when one attribute holds an unknown id, which is left exactly as
      // written.
      Assert.True(XmlUtil.fixNLSIds(ref doc));
      Assert.Equal("<userOptions><Editor description=\"Tables\"><X val=\"Stored Procedures\" type=\"NLS:NOSUCHID\" /></Editor></userOptions>",
        doc.OuterXml);
    }
  }
}
