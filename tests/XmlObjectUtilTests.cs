/*
 * Checks XmlObjectUtil's conversions between connection cache text and the library's types. These
 * cover string to enum parsing, filter and connection round trips through XML nodes, listing
 * connection names, object type display names, and stripping and restoring passwords. The cache
 * constant gives three connections: one with a password both in an attribute and in the connection
 * string, one with it only in the attribute, and one with it only in the connection string.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using Xunit;

using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vcxml.Tests
{
  public class XmlObjectUtilTests
  {
    const string cache = "<DATACONNECTIONS>" +
      "<DATACONNECTION DBCONNNAME=\"A\" DBPASSWORD=\"pa\" DBCONNSTRING=\"database=A;Password=pa\"/>" +
      "<DATACONNECTION DBCONNNAME=\"B\" DBPASSWORD=\"pb\" DBCONNSTRING=\"database=B;uid=u\"/>" +
      "<DATACONNECTION DBCONNNAME=\"C\" DBCONNSTRING=\"database=C;password=kept\"/></DATACONNECTIONS>";

    [Fact]
    public void turnsCacheTextIntoEnums()
    {
      // Only the zero-padded dotted form maps to a version; a shorter form such as "8.2" or "08"
      // gives NONE.
      Assert.Equal(DbPlatformVersion.DB_VERSION_8, XmlObjectUtil.getServerVersionFromString("08.02.0000"));
      Assert.Equal(DbPlatformVersion.NONE, XmlObjectUtil.getServerVersionFromString("8.2"));
      Assert.Equal(DbPlatformVersion.NONE, XmlObjectUtil.getServerVersionFromString("08"));
      Assert.Equal(DbPlatformName.UW, XmlObjectUtil.getPlatformNameFromString("LUW"));
      // Parsing is case-sensitive: "luw" is not recognised although "LUW" is.
      Assert.Equal(DbPlatformName.NONE, XmlObjectUtil.getPlatformNameFromString("luw"));
      Assert.Equal(ParameterDirection.InputOutput, XmlObjectUtil.getParamDirectionFromString("inout"));
      // Parameter directions accept short codes, and null falls back to Input rather than
      // throwing.
      Assert.Equal(ParameterDirection.ReturnValue, XmlObjectUtil.getParamDirectionFromString("C"));
      Assert.Equal(ParameterDirection.Input, XmlObjectUtil.getParamDirectionFromString(null));
      Assert.Equal(ObjectType.TABLE, XmlObjectUtil.getObjectTypeFromString("TABLE"));
      // Only TABLE is expected to parse here; VIEW from this parser gives NONE.
      Assert.Equal(ObjectType.NONE, XmlObjectUtil.getObjectTypeFromString("VIEW"));
      Assert.Equal(FilterMode.OR, XmlObjectUtil.getFilterModeFromString("OR"));
      Assert.Equal(FilterMode.NONE, XmlObjectUtil.getFilterModeFromString("and"));
      Assert.Equal(FilterType.NAME, XmlObjectUtil.getFilterTypeFromString("NAME"));
      Assert.Equal(FilterType.LANGUAGE, XmlObjectUtil.getFilterTypeFromString("LANGUAGE"));
      Assert.Equal(FilterType.NONE, XmlObjectUtil.getFilterTypeFromString(null));
      // The convert functions take a different vocabulary from the get functions: "LUW" is
      // rejected here but accepted by getPlatformNameFromString.
      Assert.Equal(DbPlatformName.AS400, XmlObjectUtil.convertPlatformNameFromString("AS400"));
      Assert.Equal(DbPlatformName.NONE, XmlObjectUtil.convertPlatformNameFromString("LUW"));
      Assert.Equal(DbPlatformVersion.DB_VERSION_7, XmlObjectUtil.convertPlatformVersionFromString("DB_VERSION_7"));
      Assert.Equal(DbPlatformVersion.NONE, XmlObjectUtil.convertPlatformVersionFromString("07.01"));
      Assert.True(XmlObjectUtil.convertBoolFromString("TRUE"));
      Assert.False(XmlObjectUtil.convertBoolFromString(null));
    }

    [Fact]
    public void writesFilterToXmlAndReadsItBack()
    {
      Filter filter = new Filter();
      filter.Mode = FilterMode.AND;
      filter.FilterElements = new ArrayList();
      filter.FilterElements.Add(new FilterElement(FilterType.SCHEMA, "IN", new ArrayList(new string[] { "ADMIN" })));
      filter.FilterElements.Add(new FilterElement(FilterType.LANGUAGE, "IN", new ArrayList(new string[] { "SQL", "JAVA" })));
      XmlDocument doc = new XmlDocument();
      XmlNode node = doc.CreateElement("FILTER");

      // The filter is written into the passed node and read back from it, so the round trip must
      // preserve the mode, the element order and each element's values.
      XmlObjectUtil.setNodeFromFilter(doc, filter, ref node);
      Filter read = XmlObjectUtil.setFilterFromNode(node);

      Assert.Equal(FilterMode.AND, read.Mode);
      Assert.Equal(2, read.FilterElements.Count);
      FilterElement language = (FilterElement)read.FilterElements[1];
      Assert.Equal(FilterType.SCHEMA, ((FilterElement)read.FilterElements[0]).FilterType);
      Assert.Equal(FilterType.LANGUAGE, language.FilterType);
      Assert.Equal("IN", language.Criteria);
      // Multiple values come back in the order they were written.
      Assert.Equal(new object[] { "SQL", "JAVA" }, language.Values.ToArray());
    }

    [Fact]
    public void writesConnectionToXmlAndReadsItBack()
    {
      ModelConn conn = new ModelConn("Conn", "ALIAS", "user", "pwd", "OWNER", DbPlatformName.OS390,
        DbPlatformVersion.DB_VERSION_8, "database=ALIAS", "PKG", "BLD");
      conn.IsOnline = true;
      XmlDocument doc = new XmlDocument();
      XmlNode node = doc.CreateElement("DATACONNECTION");

      // The node is filled through ref, and the platform name is written as the enum name OS390.
      XmlObjectUtil.setNodeFromModelConn(doc, conn, ref node);
      Assert.Equal("OS390", XmlObjectUtil.getPlatformNameFromNode(node));
      // The node overload and the string overload must read the same connection, including the
      // IsOnline flag set after construction.
      foreach (ModelConn read in new ModelConn[] { XmlObjectUtil.setModelConnFromNode(node),
        XmlObjectUtil.setModelConnFromNode(node.OuterXml) })
      {
        Assert.Equal("Conn", read.ConnName);
        Assert.Equal("ALIAS", read.DatabaseAliasName);
        Assert.Equal("user", read.UserName);
        Assert.Equal("pwd", read.Password);
        Assert.Equal("OWNER", read.DefaultOwner);
        Assert.Equal(DbPlatformName.OS390, read.PlatformName);
        Assert.Equal(DbPlatformVersion.DB_VERSION_8, read.PlatformVersion);
        Assert.Equal("database=ALIAS", read.ConnString);
        Assert.Equal("PKG", read.DefaultPackageOwner);
        Assert.Equal("BLD", read.DefaultBuildOwner);
        Assert.True(read.IsOnline);
      }

      // The platform pair is rewritten in place: the node keeps 11 attributes, as many as
      // ModelConn has properties, and reads back as UW with version 7.
      XmlObjectUtil.setPlatformInfoNode(doc, "UW", "DB_VERSION_7", ref node);
      Assert.Equal(11, node.Attributes.Count);
      ModelConn moved = XmlObjectUtil.setModelConnFromNode(node);
      Assert.Equal(DbPlatformName.UW, moved.PlatformName);
      Assert.Equal(DbPlatformVersion.DB_VERSION_7, moved.PlatformVersion);

      // An element with no attributes still reads as a connection: an empty name, platform NONE
      // and offline.
      ModelConn bare = XmlObjectUtil.setModelConnFromNode("<DATACONNECTION/>");
      Assert.Equal("", bare.ConnName);
      Assert.Equal(DbPlatformName.NONE, bare.PlatformName);
      Assert.False(bare.IsOnline);
    }

    [Fact]
    public void listsConnectionNames()
    {
      Assert.Equal(new object[] { "A", "B", "C" }, XmlObjectUtil.getConnectionNamesFromXml(cache).ToArray());
      // An empty cache string gives an empty list rather than an exception.
      Assert.Empty(XmlObjectUtil.getConnectionNamesFromXml(""));
    }

    [Fact]
    public void showsObjectTypeDisplayNames()
    {
      Assert.Equal("Tables", XmlObjectUtil.getObjectTypeDisplayName(ObjectType.TABLE));
      Assert.Equal("Views", XmlObjectUtil.getObjectTypeDisplayName(ObjectType.VIEW));
      Assert.Equal("Stored Procedures", XmlObjectUtil.getObjectTypeDisplayName(ObjectType.SP));
      Assert.Equal("Functions", XmlObjectUtil.getObjectTypeDisplayName(ObjectType.UDF));
      // NONE has no display name and gives an empty string.
      Assert.Equal("", XmlObjectUtil.getObjectTypeDisplayName(ObjectType.NONE));
    }

    [Fact]
    public void removesPasswordsAndPutsThemBack()
    {
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(cache);
      string passwords;

      Assert.True(XmlObjectUtil.removePasswords(ref doc, out passwords));
      // The stripped passwords are joined as name;password@ per connection, after a leading
      // dummypassword@ entry. C is left out because it has no DBPASSWORD attribute.
      Assert.Equal("dummypassword@A;pa@B;pb@", passwords);
      // DBPASSWORD is emptied and a Password part is cut from the connection string, but C's
      // password inside its connection string is kept.
      Assert.Equal("<DATACONNECTIONS>" +
        "<DATACONNECTION DBCONNNAME=\"A\" DBPASSWORD=\"\" DBCONNSTRING=\"database=A\" />" +
        "<DATACONNECTION DBCONNNAME=\"B\" DBPASSWORD=\"\" DBCONNSTRING=\"database=B;uid=u\" />" +
        "<DATACONNECTION DBCONNNAME=\"C\" DBCONNSTRING=\"database=C;password=kept\" /></DATACONNECTIONS>", doc.OuterXml);

      Assert.True(XmlObjectUtil.setPasswords(passwords, ref doc));
      // Restoring refills DBPASSWORD and appends ";password=" to any connection string that lacks
      // one, which is why A gets it back in lower case.
      Assert.Equal("<DATACONNECTIONS>" +
        "<DATACONNECTION DBCONNNAME=\"A\" DBPASSWORD=\"pa\" DBCONNSTRING=\"database=A;password=pa\" />" +
        "<DATACONNECTION DBCONNNAME=\"B\" DBPASSWORD=\"pb\" DBCONNSTRING=\"database=B;uid=u;password=pb\" />" +
        "<DATACONNECTION DBCONNNAME=\"C\" DBCONNSTRING=\"database=C;password=kept\" /></DATACONNECTIONS>", doc.OuterXml);

      doc.LoadXml("<DATACONNECTIONS><DATACONNECTION DBCONNNAME=\"A\" DBPASSWORD=\"\" DBCONNSTRING=\"database=A;PASSWORD=pa\"/></DATACONNECTIONS>");
      // A connection string that already holds a password, in any case, is not given a second one.
      Assert.True(XmlObjectUtil.setPasswords("A;pa@", ref doc));
      Assert.Equal("database=A;PASSWORD=pa", doc.DocumentElement.FirstChild.Attributes["DBCONNSTRING"].Value);

      doc.LoadXml("<DATACONNECTIONS><DATACONNECTION DBCONNNAME=\"A\" DBPASSWORD=\"pa\"/></DATACONNECTIONS>");
      // Without a DBCONNSTRING attribute both removing and restoring report failure.
      Assert.False(XmlObjectUtil.removePasswords(ref doc, out passwords));
      Assert.False(XmlObjectUtil.setPasswords("A;pa@", ref doc));
    }
  }
}
