using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Data;
using System.Xml;

using IBM.Data.DB2;


namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// XmlObjectUtil allows to converts XML strings to objects and vice-versa
	/// </summary>
	[GuidAttribute("50166A8B-F817-4e92-B20F-D08B69552235")]
	public class XmlObjectUtil
	{
		/// <summary>
		/// Ctor: Default constructor
		/// </summary>
		public XmlObjectUtil()
		{
		}

		/// <summary>
		/// Get DbPlatformVersion type value from given string
		/// </summary>
		/// <param name="serverVersion">Database Server version in String format. Ex: 05.04.0000</param>
		/// <returns></returns>
		public static DbPlatformVersion getServerVersionFromString(string serverVersion)
		{
			// Expects dotted text such as "08.02.0000"; only the part before the first dot is
			// compared, so that example gives DB_VERSION_8.
			DbPlatformVersion ver = DbPlatformVersion.NONE;

			if (serverVersion != null && serverVersion.Length > 0)
			{
				string[]  verString = serverVersion.Split('.');
					
				// Text without a dot gives NONE, and so does a major part of "8" or "09", because
				// the match is exact against "08", "07" and "06".
				if (verString.Length > 1 )
				{
					if (string.Equals("08", verString[0]))
					{
						ver =  DbPlatformVersion.DB_VERSION_8;
					}
					if (string.Equals("06", verString[0]))
					{
						ver = DbPlatformVersion.DB_VERSION_6;
					}

					if (string.Equals("07", verString[0]))
					{
						ver = DbPlatformVersion.DB_VERSION_7;
					}
				}
			}
			return ver;
		}

		/// <summary>
		/// Get DbPlatformName type value from given string.
		/// </summary>
		/// <param name="platformNameString">Platform Name in String Format</param>
		/// <returns></returns>
		public static DbPlatformName getPlatformNameFromString(string platformNameString)
		{
			// Null, empty or unknown names give NONE, and the match is case-sensitive.
			DbPlatformName dbPlatName = DbPlatformName.NONE;
			if (platformNameString != null && platformNameString.Length > 0)
			{
				// The stored text "LUW" is mapped to UW, not to LUW.
				if (string.Equals(DbPlatformName.LUW.ToString(), platformNameString))
				{
					dbPlatName = DbPlatformName.UW;
				}

				if (string.Equals(DbPlatformName.OS390.ToString(), platformNameString))
				{ 
					dbPlatName = DbPlatformName.OS390;
				}
			}
			return dbPlatName;
		}

		/// <summary>
		/// Get ParameterDirection type value from string
		/// </summary>
		/// <param name="paramDir">Parameter Direction in String Format. IN/OUT/INOUT/RETURN or P/R/C</param>
		/// <returns></returns>
		public static ParameterDirection getParamDirectionFromString(string paramDir)
		{
			// Null or unrecognised text falls back to Input.
			ParameterDirection paramDirection = System.Data.ParameterDirection.Input;
			// Every match here ignores case. Each value is checked by a separate if, so if two
			// names were equal the later one would win.
			if (string.Compare(CacheElem.IN.ToString(),paramDir,true)==0)
			{
				paramDirection = ParameterDirection.Input;
			}
			if (string.Compare(CacheElem.OUT.ToString(),paramDir,true)==0)
			{
				paramDirection = ParameterDirection.Output;
			}
			if (string.Compare(CacheElem.INOUT.ToString(),paramDir,true)==0)
			{
				paramDirection = ParameterDirection.InputOutput ;
			}

			if (string.Compare(CacheElem.RETURN.ToString(),paramDir,true)==0)
			{
				paramDirection = ParameterDirection.ReturnValue ;
			}

			if (string.Compare(CacheElem.P.ToString(),paramDir,true)==0)
			{
				paramDirection = ParameterDirection.Input;
			}
			if (string.Compare(CacheElem.R.ToString(),paramDir,true)==0)
			{
				paramDirection = ParameterDirection.ReturnValue ;
			}

			// C gives ReturnValue, the same as R and RETURN.
			if (string.Compare(CacheElem.C.ToString(),paramDir,true)==0)
			{
				paramDirection = ParameterDirection.ReturnValue ;
			}
			return paramDirection;
		}

		/// <summary>
		/// Get ObjectType from a string value. Currently we support Only TABLE, mainly used for caching purpose
		/// </summary>
		/// <param name="objectType">TABLE , SP , UDF and VIEW</param>
		/// <returns></returns>
		public static ObjectType getObjectTypeFromString(string objectType)
		{
			// Only the exact text "TABLE" is recognised; VIEW, SP, UDF, null and anything else
			// give NONE.
			ObjectType objType = ObjectType.NONE;
			if (string.Equals(objectType,ObjectType.TABLE.ToString()))
			{
				objType = ObjectType.TABLE;     
			}
			return objType;
		}

		/// <summary>
		/// Converts a string to FilterMode type
		/// </summary>
		/// <param name="filterMode">A value from FilterMode</param>
		/// <returns></returns>
		public static FilterMode getFilterModeFromString(string filterMode)
		{
			// The match is case-sensitive; null or other text gives NONE.
			FilterMode fltMode = FilterMode.NONE;
			if (string.Equals(filterMode,FilterMode.AND.ToString()))
			{
				fltMode = FilterMode.AND;
			}
			else if (string.Equals(filterMode,FilterMode.OR.ToString()))
			{
				fltMode = FilterMode.OR;
			}
			return fltMode;
		}

		/// <summary>
		/// Get FilterType enum type from a given string
		/// </summary>
		/// <param name="filterType">A string, can take any values from FilterType</param>
		/// <returns></returns>
		public static FilterType getFilterTypeFromString(string filterType)
		{
			// The match is case-sensitive; null or other text gives NONE.
			FilterType flType = FilterType.NONE;
			if (string.Equals(filterType,FilterType.SCHEMA.ToString()))
			{
				flType = FilterType.SCHEMA;
			}
			else if (string.Equals(filterType,FilterType.NAME.ToString()))
			{
				flType = FilterType.NAME;
			}
			else if (string.Equals(filterType,FilterType.LANGUAGE.ToString()))
			{
				flType = FilterType.LANGUAGE;
			}
			return flType;
		}

		/// <summary>
		/// Constructs the Filter object from the Filter XmlNode
		/// </summary>
		/// <param name="filterNode">An instance of XmlNode which contains the Filter information</param>
		/// <returns></returns>
		public static Filter setFilterFromNode(XmlNode filterNode)
		{
			Filter filter = new Filter();
			string mode;
			if (filterNode != null)
			{
				// The MODE attribute must be present, because the indexer returns null when it is
				// missing and .Value is then read at once.
				mode = filterNode.Attributes[CacheElem.MODE.ToString()].Value;
				if (mode != null)
				{
					filter.Mode = getFilterModeFromString(mode);
				}
				else
					filter.Mode = FilterMode.OR;
			}
			// Every child of the filter node is read as a filter element, and each of those must
			// carry FILTERTYPE and CRITERIA attributes.
			ArrayList filterElements = new ArrayList();
			
			if (filterNode != null)
			foreach( XmlNode filterElemNode in filterNode.ChildNodes)
			{
				string flType = filterElemNode.Attributes[CacheElem.FILTERTYPE.ToString()].Value;
				FilterType flTypeEnum = getFilterTypeFromString(flType);

				string criteria = filterElemNode.Attributes[CacheElem.CRITERIA.ToString()].Value;
				ArrayList vals = new ArrayList();
				// Every child of an element becomes one value, taken from its inner text, in
				// document order.
				foreach( XmlNode valNode in filterElemNode.ChildNodes)
				{
					vals.Add( valNode.InnerText) ;
				}
				FilterElement fltElement = new FilterElement(flTypeEnum,criteria, vals);
				filterElements.Add(fltElement);
			}
			filter.FilterElements = filterElements;
			return filter;
		}

		/// <summary>
		/// Constructs the Filter Node from the given Filter Object
		/// </summary>
		/// <param name="doc">Instance of XmlDocument</param>
		/// <param name="filter">An instance of Filter Class</param>
		/// <param name="filterNode">An instance of XmlNode which will hold the Filter node.</param>
		public static void setNodeFromFilter(XmlDocument doc, Filter filter, ref XmlNode filterNode)
		{
			// Writes the same layout that setFilterFromNode reads: MODE on the filter node, then
			// one FILTERELEMENT child per element with VALUE children.
			XmlAttribute attrib = doc.CreateAttribute(CacheElem.MODE.ToString());
			attrib.Value = filter.Mode.ToString();
			filterNode.Attributes.Append( attrib);
			if (filter.FilterElements != null)
			{
				foreach (FilterElement fltElement in filter.FilterElements)
				{
					XmlNode filterElemNode = doc.CreateNode(XmlNodeType.Element,CacheElem.FILTERELEMENT.ToString(),"");
					filterNode.AppendChild(filterElemNode);

					attrib = doc.CreateAttribute(CacheElem.FILTERTYPE.ToString());
					attrib.Value = fltElement.FilterType.ToString();
					filterElemNode.Attributes.Append( attrib);

					attrib = doc.CreateAttribute(CacheElem.CRITERIA.ToString());
					attrib.Value = fltElement.Criteria;
					filterElemNode.Attributes.Append( attrib);

					if (fltElement.Values != null)
					{
						foreach (String s in fltElement.Values)
						{
							XmlNode valNode = doc.CreateNode(XmlNodeType.Element,CacheElem.VALUE.ToString(),"");
							valNode.InnerText = s;
							filterElemNode.AppendChild(valNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts a string to DbPlatformName type
		/// </summary>
		/// <param name="dbPlatformNameString">A string which holds DbPlatformName</param>
		/// <returns></returns>
		public static DbPlatformName convertPlatformNameFromString(string dbPlatformNameString) 
		{
			// Expects the enum's own names, such as "UW", in exact case. Unknown, null or empty
			// text gives NONE.
			DbPlatformName dbPlatName = DbPlatformName.NONE;
			if ( string.Equals( DbPlatformName.UW.ToString(), dbPlatformNameString) )
			{
				dbPlatName = DbPlatformName.UW;
			}
			if (string.Equals( DbPlatformName.AS400.ToString(), dbPlatformNameString))
			{
				dbPlatName = DbPlatformName.AS400;
			}
			if (string.Equals( DbPlatformName.OS390.ToString(), dbPlatformNameString))
			{
				dbPlatName = DbPlatformName.OS390;
			}
			if (string.Equals( DbPlatformName.AIX.ToString(), dbPlatformNameString))
			{
				dbPlatName = DbPlatformName.AIX;    
			}
			if (string.Equals( DbPlatformName.LINUX.ToString(), dbPlatformNameString))
			{
				dbPlatName = DbPlatformName.LINUX;
			}
			if (string.Equals( DbPlatformName.SOLARIS.ToString(), dbPlatformNameString))
			{
				dbPlatName = DbPlatformName.SOLARIS;
			}
			return dbPlatName;
		}

		/// <summary>
		/// Converts Strings to DbPlatformVersion type
		/// </summary>
		/// <param name="dbPlatformVersionString">String which holds the DbPlatformVersion</param>
		/// <returns></returns>
		public static DbPlatformVersion convertPlatformVersionFromString(string dbPlatformVersionString)
		{
			// Expects the enum names, such as "DB_VERSION_8", and not the dotted server form read
			// by getServerVersionFromString.
			DbPlatformVersion dbPlatVer = DbPlatformVersion.NONE;
			if ( string.Equals(DbPlatformVersion.DB_VERSION_8.ToString(),dbPlatformVersionString))
			{
				dbPlatVer =  DbPlatformVersion.DB_VERSION_8;
			}
			if (string.Equals(DbPlatformVersion.DB_VERSION_7.ToString(),dbPlatformVersionString))
			{
				dbPlatVer =  DbPlatformVersion.DB_VERSION_7;
			}			
			if (string.Equals(DbPlatformVersion.DB_VERSION_6.ToString(),dbPlatformVersionString))
			{
				dbPlatVer =  DbPlatformVersion.DB_VERSION_6;
			}
			return dbPlatVer;
		}

		/// <summary>
		/// Converts a string to Bool value
		/// </summary>
		/// <param name="isOnline">A boolean value in String Format</param>
		/// <returns></returns>
		public static bool convertBoolFromString(string isOnline)
		{
			bool online = false;
			// Matching ignores case, so "TRUE" and "True" give true. Null, empty or any other text
			// gives false.
			if (String.Compare(isOnline,"true",true)==0)
			{
				online = true;
			}
			return online;
		}

		/// <summary>
		/// Creates ModelConn Object from the connection Node (DATACONNECTION node)
		/// </summary>
		/// <param name="connNode">An instance of XMLNode which holds the DataConnection node</param>
		/// <returns></returns>
		public static ModelConn setModelConnFromNode(XmlNode connNode)
		{ 
			// Each missing attribute becomes an empty string. A missing platform name or version
			// becomes NONE.
			string alias = "";
			if (connNode.Attributes[CacheElem.DBALIAS.ToString()] != null)
			{ 
				alias = connNode.Attributes[CacheElem.DBALIAS.ToString()].Value;
			}
			string connName = "";
			if (connNode.Attributes[CacheElem.DBCONNNAME.ToString()] != null)
			{
				connName = connNode.Attributes[CacheElem.DBCONNNAME.ToString()].Value;
			}
			string user = "";
			if (connNode.Attributes[CacheElem.DBUSER.ToString()] != null)
			{
				user = connNode.Attributes[CacheElem.DBUSER.ToString()].Value;
			}
			string pwd = "";
			if ( connNode.Attributes[CacheElem.DBPASSWORD.ToString()] != null)
			{
				pwd = connNode.Attributes[CacheElem.DBPASSWORD.ToString()].Value; 
			}
			string defOwner = "";
			if ( connNode.Attributes[CacheElem.DBDEFAULTOWNER.ToString()] != null)
			{
				defOwner = connNode.Attributes[CacheElem.DBDEFAULTOWNER.ToString()].Value;
			}
			string packageOwner = "";
			if ( connNode.Attributes[CacheElem.DBPACKAGEOWNER.ToString()] != null)
			{
				packageOwner = connNode.Attributes[CacheElem.DBPACKAGEOWNER.ToString()].Value;
			}
			string buildOwner = "";
			if ( connNode.Attributes[CacheElem.DBBUILDOWNER.ToString()] != null)
			{
				buildOwner = connNode.Attributes[CacheElem.DBBUILDOWNER.ToString()].Value;
			}
			string isOnline = "";
			if ( connNode.Attributes[CacheElem.DBCONNISONLINE.ToString()] != null)
			{
				isOnline = connNode.Attributes[CacheElem.DBCONNISONLINE.ToString()].Value;
			}
			bool online = XmlObjectUtil.convertBoolFromString(isOnline);

			DbPlatformName dbPlatName = DbPlatformName.NONE;
			DbPlatformVersion dbPlatVer = DbPlatformVersion.NONE;
			if (connNode.Attributes[CacheElem.DBPLATFORMNAME.ToString()] != null)
			{
				string platformName = connNode.Attributes[CacheElem.DBPLATFORMNAME.ToString()].Value;
				dbPlatName = convertPlatformNameFromString(platformName);
			}

			if (connNode.Attributes[CacheElem.DBPLATFORMVERSION.ToString()] != null)
			{
				string platformVersion = connNode.Attributes[CacheElem.DBPLATFORMVERSION.ToString()].Value;

				dbPlatVer = convertPlatformVersionFromString(platformVersion);
			}
			string conString = "";
			if ( connNode.Attributes[CacheElem.DBCONNSTRING.ToString()] != null)
			{
				conString = connNode.Attributes[CacheElem.DBCONNSTRING.ToString()].Value;
			}

			ModelConn modelConn = new ModelConn(connName, alias, user, pwd, 
				defOwner, dbPlatName, dbPlatVer, conString, packageOwner, buildOwner);
			modelConn.IsOnline = online;
			return modelConn;
		}

		/// <summary>
		/// Creates ModelConn Object from the connection Node as a string
		/// </summary>
		/// <param name="xml">String form of DataConnection node</param>
		/// <returns></returns>
		public static ModelConn setModelConnFromNode(string xml)
		{ 
			// LoadXml throws on malformed or empty input. All attributes are read from the root
			// element of the given string.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);

			ModelConn modelConn = null;
			if (doc != null)
			{
				string alias = "";
				if (doc.DocumentElement.Attributes[CacheElem.DBALIAS.ToString()] != null)
				{ 
					alias = doc.DocumentElement.Attributes[CacheElem.DBALIAS.ToString()].Value;
				}
				string connName = "";
				if (doc.DocumentElement.Attributes[CacheElem.DBCONNNAME.ToString()] != null)
				{
					connName = doc.DocumentElement.Attributes[CacheElem.DBCONNNAME.ToString()].Value;
				}
				string user = "";
				if (doc.DocumentElement.Attributes[CacheElem.DBUSER.ToString()] != null)
				{
					user = doc.DocumentElement.Attributes[CacheElem.DBUSER.ToString()].Value;
				}
				string pwd = "";
				if ( doc.DocumentElement.Attributes[CacheElem.DBPASSWORD.ToString()] != null)
				{
					pwd = doc.DocumentElement.Attributes[CacheElem.DBPASSWORD.ToString()].Value; 
				}
				string defOwner = "";
				if ( doc.DocumentElement.Attributes[CacheElem.DBDEFAULTOWNER.ToString()] != null)
				{
					defOwner = doc.DocumentElement.Attributes[CacheElem.DBDEFAULTOWNER.ToString()].Value;
				}
				string packageOwner = "";
				if ( doc.DocumentElement.Attributes[CacheElem.DBPACKAGEOWNER.ToString()] != null)
				{
					packageOwner = doc.DocumentElement.Attributes[CacheElem.DBPACKAGEOWNER.ToString()].Value;
				}
				string buildOwner = "";
				if ( doc.DocumentElement.Attributes[CacheElem.DBBUILDOWNER.ToString()] != null)
				{
					buildOwner = doc.DocumentElement.Attributes[CacheElem.DBBUILDOWNER.ToString()].Value;
				}
				string isOnline = "";
				if ( doc.DocumentElement.Attributes[CacheElem.DBCONNISONLINE.ToString()] != null)
				{
					isOnline = doc.DocumentElement.Attributes[CacheElem.DBCONNISONLINE.ToString()].Value;
				}
				bool online = convertBoolFromString(isOnline);

				DbPlatformName dbPlatName = DbPlatformName.NONE;
				DbPlatformVersion dbPlatVer = DbPlatformVersion.NONE;
				if (doc.DocumentElement.Attributes[CacheElem.DBPLATFORMNAME.ToString()] != null)
				{
					string platformName = doc.DocumentElement.Attributes[CacheElem.DBPLATFORMNAME.ToString()].Value;
					dbPlatName = convertPlatformNameFromString(platformName);
				}

				if (doc.DocumentElement.Attributes[CacheElem.DBPLATFORMVERSION.ToString()] != null)
				{
					string platformVersion = doc.DocumentElement.Attributes[CacheElem.DBPLATFORMVERSION.ToString()].Value;

					dbPlatVer = convertPlatformVersionFromString(platformVersion);
				}
				string conString = "";
				if ( doc.DocumentElement.Attributes[CacheElem.DBCONNSTRING.ToString()] != null)
				{
					conString = doc.DocumentElement.Attributes[CacheElem.DBCONNSTRING.ToString()].Value;
				}

				modelConn = new ModelConn(connName, alias, user, pwd, 
				defOwner, dbPlatName, dbPlatVer, conString, packageOwner, buildOwner);
				modelConn.IsOnline = online;
			}
			return modelConn;
		}

		/// <summary>
		/// Set Platform Information on a connection node
		/// </summary>
		/// <param name="doc">Instance of XmlDocument</param>
		/// <param name="platformName">Name of the Platform. Ex: LUW,AS400, etc. </param>
		/// <param name="platformVersion">Platform Version as a string</param>
		/// <param name="connNode">ConnNode is an instance of XmlNode which we modify and add the platform information attributes</param>
		public static void setPlatformInfoNode(XmlDocument doc, string platformName,
			string platformVersion, ref XmlNode connNode)
		{
			// Reuses the attributes if they already exist, so calling this again overwrites the
			// values instead of adding duplicates.
			XmlAttribute platNameAttrib = connNode.Attributes[CacheElem.DBPLATFORMNAME.ToString()];
			if (platNameAttrib == null)
			{
				platNameAttrib = doc.CreateAttribute(CacheElem.DBPLATFORMNAME.ToString());
				connNode.Attributes.Append(platNameAttrib);
			}
			platNameAttrib.Value = platformName;
			
			XmlAttribute platVerAttrib = connNode.Attributes[CacheElem.DBPLATFORMVERSION.ToString()];
			if (platVerAttrib == null)
			{
				platVerAttrib = doc.CreateAttribute(CacheElem.DBPLATFORMVERSION.ToString());
				connNode.Attributes.Append(platVerAttrib);
			}
			platVerAttrib.Value = platformVersion;
		}

		/// <summary>
		/// Gets PlatformName from a DATACONNECTION node
		/// </summary>
		/// <param name="connNode">An instance of XmlNode holding the DATACONNECTION node</param>
		/// <returns></returns>
		public static string getPlatformNameFromNode(XmlNode connNode)
		{
			// The DBPLATFORMNAME attribute must be present on the node.
			return connNode.Attributes[CacheElem.DBPLATFORMNAME.ToString()].Value;
		}

		/// <summary>
		/// Constructs the XmlNode from a given ModelConn object
		/// This XmlNode will be used to create a DATACONNECTION node
		/// </summary>
		/// <param name="doc">Instance of XMLDocument</param>
		/// <param name="modelConn">ModelConn object holds basic connection information .. which we need to add to the node</param>
		/// <param name="connNode">An instance of XmlNode which holds the attributes</param>
		public static void setNodeFromModelConn(XmlDocument doc, ModelConn modelConn,ref XmlNode connNode)
		{
			// This writes every attribute, including the password, onto the node. removePasswords
			// can blank it before the document is saved.
			XmlAttribute dbAliasAttrib = doc.CreateAttribute(CacheElem.DBALIAS.ToString());
			dbAliasAttrib.Value = modelConn.DatabaseAliasName;
			connNode.Attributes.Append(dbAliasAttrib);
			
			XmlAttribute dbConnNameAttrib = doc.CreateAttribute(CacheElem.DBCONNNAME.ToString());
			dbConnNameAttrib.Value = modelConn.ConnName;
			connNode.Attributes.Append(dbConnNameAttrib);

			XmlAttribute dbUserAttrib = doc.CreateAttribute(CacheElem.DBUSER.ToString());
			dbUserAttrib.Value = modelConn.UserName; 
			connNode.Attributes.Append(dbUserAttrib);

			XmlAttribute dbPasswordAttrib = doc.CreateAttribute(CacheElem.DBPASSWORD.ToString());
			dbPasswordAttrib.Value = modelConn.Password;
			connNode.Attributes.Append(dbPasswordAttrib);
		
			XmlAttribute dbConnStringAttrib = doc.CreateAttribute(CacheElem.DBCONNSTRING.ToString());
			dbConnStringAttrib.Value = modelConn.ConnString;
			connNode.Attributes.Append(dbConnStringAttrib);

			XmlAttribute dbPlatformAttrib = doc.CreateAttribute(CacheElem.DBPLATFORMNAME.ToString());
			// Platform name and version are written as enum names, the form that
			// convertPlatformNameFromString and convertPlatformVersionFromString read back.
			dbPlatformAttrib.Value = modelConn.PlatformName.ToString();
			connNode.Attributes.Append(dbPlatformAttrib);

			XmlAttribute dbPlatformVersionAttrib = doc.CreateAttribute(CacheElem.DBPLATFORMVERSION.ToString());
			dbPlatformVersionAttrib.Value = modelConn.PlatformVersion.ToString();
			connNode.Attributes.Append(dbPlatformVersionAttrib);
			
			XmlAttribute dbDefOwnerAttrib = doc.CreateAttribute(CacheElem.DBDEFAULTOWNER.ToString());
			dbDefOwnerAttrib.Value = modelConn.DefaultOwner;
			connNode.Attributes.Append(dbDefOwnerAttrib);

			XmlAttribute dbPackageOwnerAttrib = doc.CreateAttribute(CacheElem.DBPACKAGEOWNER.ToString());
			dbPackageOwnerAttrib.Value = modelConn.DefaultPackageOwner;
			connNode.Attributes.Append(dbPackageOwnerAttrib);

			XmlAttribute dbbuildOwnerAttrib = doc.CreateAttribute(CacheElem.DBBUILDOWNER.ToString());
			dbbuildOwnerAttrib.Value = modelConn.DefaultBuildOwner;
			connNode.Attributes.Append(dbbuildOwnerAttrib);

			XmlAttribute IsOnlineAttrib = doc.CreateAttribute(CacheElem.DBCONNISONLINE.ToString());
			IsOnlineAttrib.Value = modelConn.IsOnline.ToString();
			connNode.Attributes.Append(IsOnlineAttrib);
		}

		/// <summary>
		/// Returns the list of Connection Names available from a given XML String
		/// </summary>
		/// <param name="xml">A DATACONNECTIONS XML Node as a string</param>
		/// <returns></returns>
		public static ArrayList getConnectionNamesFromXml(string xml)
		{
			ArrayList connNames = new ArrayList(); 
			if (xml != null && xml.Length>0)
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml); 
				// Every direct child of the root must carry a DBCONNNAME attribute. Empty or null
				// input gives an empty list.
				for (XmlNode childNode = doc.DocumentElement.FirstChild; childNode != null; childNode = childNode.NextSibling)
				{
					connNames.Add (childNode.Attributes[CacheElem.DBCONNNAME.ToString()].Value);
				}
			}
			return connNames;
		}

		/// <summary>
		/// Convert a given Object type enum to a displayable string
		/// </summary>
		/// <param name="objectType">Instance of a ObjectType enum</param>
		/// <returns></returns>
		public static string getObjectTypeDisplayName(ObjectType objectType)
		{
			string objTypeString = "";
			// Kinds not listed here, NONE among them, give an empty string.
			switch (objectType)
			{
				case ObjectType.TABLE:					
					objTypeString = DB2.CNLS.loadString( "TABLES" );
					break;
				case ObjectType.VIEW:
					objTypeString = DB2.CNLS.loadString( "VIEWS" );
					break;
				case ObjectType.SP:
					objTypeString = DB2.CNLS.loadString( "SPS" );
					break;
				case ObjectType.UDF:
					objTypeString = DB2.CNLS.loadString( "FUNCTIONS" );
					break;
			}
			return objTypeString;
		}


		/// <summary>
		/// Removes passwords from the XML Document
		/// </summary>
		/// <param name="doc">Instance of XmlDocument</param>
		/// <param name="connPwdStr"></param>
		/// <returns></returns>
		public static bool removePasswords(ref XmlDocument doc, out string connPwdStr)
		{
			bool retVal = false;
			// initialize the password string with a dummy password to avoid being null
			connPwdStr = "dummypassword@";
			// Select the Data Connection Nodes
			string xPath = CacheElem.DATACONNECTION.ToString() + "S/" + CacheElem.DATACONNECTION.ToString();
			try 
			{
				if (doc != null)
				{
					XmlNodeList connNodeList = doc.SelectNodes(xPath);
					foreach( XmlNode connNode in connNodeList)
					{
						if (connNode != null)
						{
							// add connectionname;password@
							// Ex: MyConn;verysecret@
							XmlAttribute pwdAttrib = connNode.Attributes[CacheElem.DBPASSWORD.ToString()];
							XmlAttribute connNameAttrib = connNode.Attributes[CacheElem.DBCONNNAME.ToString()];
							XmlAttribute connStringAttrib = connNode.Attributes[CacheElem.DBCONNSTRING.ToString()];
							// Connections that lack a name or a password attribute are left
							// untouched and are not added to the output string.
							if ( connNameAttrib != null && pwdAttrib != null)
							{
								// A name or password containing '@' or ';' will not split back
								// into the same pair in setPasswords.
								connPwdStr += connNameAttrib.Value+";"+pwdAttrib.Value+"@";
								pwdAttrib.Value = "";
								// A node that has name and password attributes must also have
								// DBCONNSTRING, otherwise this throws and the method returns
								// false. Nodes already processed stay changed.
								string connString = connStringAttrib.Value;
								// Case does not matter. Everything from ";password" to the end is
								// cut off, including any keys that follow it. A match at index 0
								// is not cut.
								int indOfConnString = connString.IndexOf(";password", StringComparison.OrdinalIgnoreCase);
								if (indOfConnString > 0)
								{
									connString = connString.Substring(0,indOfConnString);
									connStringAttrib.Value = connString;
								}
							}
						}
					}
					// Still true when no connection nodes match.
					retVal = true;
				}
			} 
			catch(Exception) 
			{
				retVal = false;
			}
			return retVal;
		}

		/// <summary>
		/// Sets the passwords from the args string as an XML string to the xml document
		/// </summary>
		/// <param name="passwordsStr">Passwords in a string format as <b>CONNNAME;PASSWORD@CONNNAME;PASSWORD@</b></param>
		/// <param name="doc">An instance of xmlDocument to be modified with the passwords</param>
		/// <returns></returns>
		public static bool setPasswords(string passwordsStr, ref XmlDocument doc)
		{
			bool retVal = false;
			string xPath = CacheElem.DATACONNECTION.ToString() + "S/" + CacheElem.DATACONNECTION.ToString();
			try 
			{
				if (doc != null)
				{
					ArrayList connNamesArray = new ArrayList();
					ArrayList connPwdsArray = new ArrayList();
					if (passwordsStr != null && passwordsStr.Length>0)
					{
						// Example: "dummypassword@MyConn;secret@" splits into "dummypassword",
						// "MyConn;secret" and "". Only the middle part has a ';', so it is the
						// only pair kept.
						string[] passwordsArray = passwordsStr.Split('@');
						foreach (string connPwd in passwordsArray)
						{
							string[] connNamePwd = connPwd.Split(';');
							// Text after a second ';' in a piece is dropped.
							if (connNamePwd.Length > 1)
							{
								connNamesArray.Add(connNamePwd[0]);
								connPwdsArray.Add(connNamePwd[1]);
							}
						}
					}
					foreach( string connName in connNamesArray)
					{
						if (connName != null && connName.Length>0)
						{
							XmlNode connNode = null;
							// When two nodes share a name, only the first node in document order
							// is updated.
							foreach (XmlNode candidateNode in doc.SelectNodes(xPath))
							{
								XmlAttribute candidateNameAttrib = candidateNode.Attributes[CacheElem.DBCONNNAME.ToString()];
								if (candidateNameAttrib != null && candidateNameAttrib.Value == connName)
								{
									connNode = candidateNode;
									break;
								}
							}
							if (connNode != null)
							{
								XmlAttribute pwdAttrib = connNode.Attributes[CacheElem.DBPASSWORD.ToString()];
								XmlAttribute connStringAttrib = connNode.Attributes[CacheElem.DBCONNSTRING.ToString()];
								if (pwdAttrib != null)
								{
									// IndexOf returns the first occurrence. If a name appears
									// twice in the input, the first password given for it is used.
									int index = connNamesArray.IndexOf(connName);
									pwdAttrib.Value = (string)connPwdsArray[index];
									// A node with a password attribute must also have
									// DBCONNSTRING, otherwise this throws and the method returns
									// false.
									string cString = connStringAttrib.Value;
									int ind = cString.IndexOf(";password", StringComparison.OrdinalIgnoreCase);
									// The password is appended only when the connection string has
									// no ";password" part, in any case, after its start. This matches
									// the cut made in removePasswords, so a round trip restores the form
									// "...;password=secret".
									if (ind <=0)
									{
										connStringAttrib.Value = cString+";password=" + connPwdsArray[index];
									}
								}
							}
						}
					}
					// Still true when no names match or the input is null or empty.
					retVal = true;
				}
			} 
			catch(Exception) 
			{
				retVal = false;
			}
			return retVal;
		}		
	}
}
