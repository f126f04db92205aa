/*
 * Converts values to and from XML attribute text with '.' as the decimal separator, writing
 * nothing when a value equals its default. Also copies one XML file into another through element
 * and attribute handlers, moves a reader across subtrees, and stores arbitrary scalars and
 * one-dimensional arrays as sets of attributes. The object helpers store the value under
 * `<name>_Value` (or `_Value_<i>`), plus `<name>_Type`, `<name>_TypeCode` and, for arrays,
 * `<name>_Size`. They divide numbers by a scaling factor on write and multiply by it on read, so a
 * value comes back in the same units it was written in.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;

namespace MelveLor.Internals.XML
{
	internal class XMLTools
	{
    internal static bool IsVoid(XmlTextReader reader)
    {
      // True only for an element written as `<x/>` with no attributes, so there is neither content
      // nor data to read.
      return (reader.IsEmptyElement && !reader.HasAttributes);
    }

    static System.Globalization.NumberFormatInfo m_nfi = null;

    internal static System.Globalization.NumberFormatInfo FormatInfo
    {
      get
      {
        // Created on first access and reused for every later number conversion.
        if (m_nfi == null)
        {
          m_nfi = new System.Globalization.NumberFormatInfo();
          m_nfi.NumberDecimalSeparator = ".";
        }

        return (m_nfi);
      }
    }

    internal static string IntToAttributeString(int nToConvert)
    {
      return (String.Format("{0}", nToConvert, FormatInfo));
    }

    internal static int IntFromAttributeString(string strFrom)
    {
      // A missing or empty string gives 0. Any other text that is not an integer throws.
      if (String.IsNullOrEmpty(strFrom))
        return (0);
      else
        return (int.Parse(strFrom, NumberStyles.Integer, FormatInfo));
    }

    internal static string UIntToAttributeString(uint uToConvert)
    {
      return (String.Format("{0}", uToConvert, FormatInfo));
    }

    internal static uint UIntFromAttributeString(string strFrom)
    {
      if (String.IsNullOrEmpty(strFrom))
        return (0);
      else
        return (uint.Parse(strFrom, NumberStyles.Integer, FormatInfo));
    }

    internal static string DTToAttributeString(DateTime dt)
    {
      // Time first, then day.month.year, with invariant culture; DTFromAttributeString parses
      // exactly this layout.
      return (dt.ToString("HH:mm:ss dd.MM.yyyy", DateTimeFormatInfo.InvariantInfo));
    }

    internal static DateTime DTFromAttributeString(string strDateTime)
    {
      try
      {
        return (DateTime.ParseExact(strDateTime, "HH:mm:ss dd.MM.yyyy", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AllowWhiteSpaces));
      }
      catch (Exception)
      {
        // Any text that does not match the layout yields default(DateTime), which equals
        // DateTime.MinValue.
        return (new DateTime());
      }
    }

    internal static bool ReadBoolAttribute(XmlTextReader reader, string strName, bool bDefault)
    {
      try
      {
        string strAttr = reader.GetAttribute(strName);
        if (strAttr == null || strAttr.Length == 0)
          return (bDefault);

        // The value must be an integer, and any nonzero number is true; text such as "true" fails
        // to parse and returns the default.
        int n = Int32.Parse(strAttr);

        return (n != 0);
      }
      catch (Exception)
      { return (bDefault); }
    }

    internal static float ReadFloatAttribute(XmlTextReader reader, string strName, float ftDefault)
    {
      try
      {
        string strAttr = reader.GetAttribute(strName);
        if (strAttr == null || strAttr.Length == 0)
          return (ftDefault);

        // Uses the '.' separator, so "1.5" parses and "1,5" falls back to the default.
        return (float.Parse(strAttr, System.Globalization.NumberStyles.Float, FormatInfo));
      }
      catch (Exception)
      { return (ftDefault); }
    }

    internal static double ReadDoubleAttribute(XmlTextReader reader, string strName, double dftDefault)
    {
      try
      {
        string strAttr = reader.GetAttribute(strName);
        if (strAttr == null || strAttr.Length == 0)
          return (dftDefault);

        return (double.Parse(strAttr, System.Globalization.NumberStyles.Float, FormatInfo));
      }
      catch (Exception)
      { return (dftDefault); }
    }

    internal static int ReadIntAttribute(XmlTextReader reader, string strName, int nDefault)
    {
      try
      {
        string strAttr = reader.GetAttribute(strName);
        if (strAttr == null || strAttr.Length == 0)
          return (nDefault);

        return (int.Parse(strAttr, System.Globalization.NumberStyles.Integer, FormatInfo));
      }
      catch (Exception)
      { return (nDefault); }
    }

    internal static uint ReadUIntAttribute(XmlTextReader reader, string strName, uint uDefault)
    {
      try
      {
        string strAttr = reader.GetAttribute(strName);
        if (strAttr == null || strAttr.Length == 0)
          return (uDefault);

        return (uint.Parse(strAttr, System.Globalization.NumberStyles.Integer, FormatInfo));
      }
      catch (Exception)
      { return (uDefault); }
    }

    internal static short ReadShortAttribute(XmlTextReader reader, string strName, short sDefault)
    {
      try
      {
        string strAttr = reader.GetAttribute(strName);
        if (strAttr == null || strAttr.Length == 0)
          return (sDefault);

        return (short.Parse(strAttr, System.Globalization.NumberStyles.Integer, FormatInfo));
      }
      catch (Exception)
      { return (sDefault); }
    }

    internal static string ReadStringAttribute(XmlTextReader reader, string strName, string strDefault)
    {
      try
      {
        string str = reader.GetAttribute(strName);
        if (str == null || str.Length == 0)
          return (strDefault);
        else
          return (str);
      }
      catch (Exception)
      { return (strDefault); }
    }

    internal static DateTime ReadDTAttribute(XmlTextReader reader, string strName)
    {
      try
      {
        // A missing attribute gives DateTime.MinValue. Unparseable text gives the same value
        // through DTFromAttributeString.
        string strAttr = reader.GetAttribute(strName);
        if (strAttr == null || strAttr.Length == 0)
          return (DateTime.MinValue);
        else
          return (DTFromAttributeString(strAttr));
      }
      catch (Exception)
      { return (new DateTime()); }
    }

    internal static bool WriteBoolAttribute(XmlTextWriter writer, string strName, bool bValue, bool bDefault)
    {
      try
      {
        // When the value equals the default, nothing is written and true is returned. Readers then
        // fall back to the same default.
        if (bValue == bDefault)
          return (true);

        // True is stored as "-1". ReadBoolAttribute accepts it because any nonzero integer is
        // true.
        string strAttr = bValue ? "-1" : "0";

        writer.WriteAttributeString(strName, strAttr);
        return (true);
      }
      catch (Exception)
      { return (false); }
    }

    internal static bool WriteFloatAttribute(XmlTextWriter writer, string strName, float ftValue, float ftDefault)
    {
      try
      {
        if (ftValue == ftDefault)
          return (true);

        string strAttr = Convert.ToString(ftValue, FormatInfo);

        writer.WriteAttributeString(strName, strAttr);
        return (true);
      }
      catch (Exception)
      { return (false); }
    }

    internal static bool WriteDoubleAttribute(XmlTextWriter writer, string strName, double dftValue, double dftDefault)
    {
      try
      {
        if (dftValue == dftDefault)
          return (true);

        string strAttr = Convert.ToString(dftValue, FormatInfo);

        writer.WriteAttributeString(strName, strAttr);
        return (true);
      }
      catch (Exception)
      { return (false); }
    }

    internal static bool WriteDTAttribute(XmlTextWriter writer, string strName, DateTime dtValue, DateTime dtDefault)
    {
      if (dtValue == dtDefault)
        return (true);

      return (WriteDTAttribute(writer, strName, dtValue));
    }

    internal static bool WriteDTAttribute(XmlTextWriter writer, string strName, DateTime dtValue)
    {
      try
      {
        writer.WriteAttributeString(strName, DTToAttributeString(dtValue));
        return (true);
      }
      catch (Exception)
      { return (false); }
    }

    internal static bool WriteIntAttribute(XmlTextWriter writer, string strName, int nValue, int nDefault)
    {
      if (nValue == nDefault)
        return (true);

      return (WriteIntAttribute(writer, strName, nValue));
    }

    internal static bool WriteIntAttribute(XmlTextWriter writer, string strName, int nValue)
    {
      try
      {
        string strAttr = string.Format("{0}", nValue, FormatInfo);

        writer.WriteAttributeString(strName, strAttr);

        return (true);
      }
      catch (Exception)
      { return (false); }
    }

    internal static bool WriteUIntAttribute(XmlTextWriter writer, string strName, uint uValue, uint uDefault)
    {
      if (uValue == uDefault)
        return (true);

      return (WriteUIntAttribute(writer, strName, uValue));
    }

    internal static bool WriteUIntAttribute(XmlTextWriter writer, string strName, uint uValue)
    {
      try
      {
        string strAttr = string.Format("{0}", uValue, FormatInfo);

        writer.WriteAttributeString(strName, strAttr);
        return (true);
      }
      catch (Exception)
      { return (false); }
    }

    internal static bool WriteShortAttribute(XmlTextWriter writer, string strName, short sValue, short sDefault)
    {
      try
      {
        if (sValue == sDefault)
          return (true);

        string strAttr = string.Format("{0}", sValue, FormatInfo);

        writer.WriteAttributeString(strName, strAttr);
        return (true);
      }
      catch (Exception)
      { return (false); }
    }

    internal static bool WriteStringAttribute(XmlTextWriter writer, string strName, string strValue, string strDefault)
    {
      // Null and empty count as equal here, so a null value with an empty default writes nothing.
      if (String.IsNullOrEmpty(strValue) && String.IsNullOrEmpty(strDefault))
        return (true);
      if (strValue == strDefault)
        return (true);

      return (WriteStringAttribute(writer, strName, strValue));
    }

    internal static bool WriteStringAttribute(XmlTextWriter writer, string strName, string strValue)
    {
      try
      {
        // A null value is written as an empty attribute, which ReadStringAttribute then reports as
        // the default.
        if (strValue == null)
          strValue = "";

        writer.WriteAttributeString(strName, strValue);
        return (true);
      }
      catch (Exception)
      { return (false); }
    }

    internal static ChangeContentErrors ChangeXMLContent(string strSourceFile, string strTargetFile,
      IElementHandler eh, IAttributeHandler ah)
    {
      XmlTextReader reader;
      // The file is opened here: a reader given only the name opens it on its first Read, so a
      // missing source would throw from the copy loop instead of being reported.
      try
      { reader = new XmlTextReader(strSourceFile, System.IO.File.OpenRead(strSourceFile)); }
      catch (Exception)
      { return (ChangeContentErrors.SourceFileNotFound); }
      // Whitespace nodes are kept so the copy preserves the source layout. A null resolver stops
      // the reader from fetching external resources.
      reader.WhitespaceHandling = WhitespaceHandling.All;
      reader.XmlResolver = null;

      XmlTextWriter writer;
      try
      { writer = new XmlTextWriter(strTargetFile, Encoding.UTF8); }
      catch (Exception)
      {
        reader.Close();
        return (ChangeContentErrors.TargetNotCreated);
      }
      writer.Formatting = Formatting.Indented;
      writer.Indentation = 1;
      writer.IndentChar = '\t';

      // Copies the source node by node into the target. Element start tags and their attributes
      // are handed to the two handlers. Comments, whitespace, text, CDATA and end tags are copied
      // directly. Node types without a case, such as the XML declaration or processing
      // instructions, are dropped.
      while (reader.Read())
      {
        try
        {
          switch (reader.NodeType)
          {
            case XmlNodeType.Element:
              {
                string nodeName = reader.Name;

                // Attributes are collected before the handlers run, so the attribute handler gets
                // them as a collection and not from the reader.
                NameValueCollection attributes = new NameValueCollection();

                string attrName;
                string attrValue;

                while (reader.MoveToNextAttribute())
                {
                  attrName = reader.Name;
                  attrValue = reader.Value;
                  attributes.Add(attrName, attrValue);
                }

                // Puts the reader back on the element node before the handlers see it.
                reader.MoveToElement();

                bool bVoid = false;
                // Captured before the handlers run because an empty element produces no EndElement
                // node, so its end tag has to be written here.
                if (reader.IsEmptyElement)
                  bVoid = true;

                eh.HandleElement(reader, writer, nodeName);
                ah.HandleAttributes(reader, writer, attributes);

                if (bVoid)
                  writer.WriteEndElement();

                break;
              }

            case XmlNodeType.Comment:
              {
                writer.WriteComment(reader.Value);
                break;
              }

            case XmlNodeType.EndElement:
              {
                writer.WriteEndElement();
                break;
              }

            case XmlNodeType.Whitespace:
              {
                writer.WriteWhitespace(reader.Value);
                break;
              }

            case XmlNodeType.Text:
              {
                writer.WriteString(reader.Value);
                break;
              }

            case XmlNodeType.CDATA:
              {
                writer.WriteCData(reader.Value);
                break;
              }

            case XmlNodeType.DocumentType:
            case XmlNodeType.Attribute:
            case XmlNodeType.Document:
            case XmlNodeType.SignificantWhitespace:
                {
                    break;
                }

          }
        }
        catch (Exception)
        {
          // The target is closed as it stands, so it may hold a partial copy.
          writer.Close();
          reader.Close();
          return (ChangeContentErrors.WriteError);
        }
      }

      writer.Close();
      reader.Close();

      return (ChangeContentErrors.Succeeded);
    }	// ChangeXMLContent

    /// <summary>
    /// Reads at least once and stops at the first node no deeper than the start. From a start tag
    /// with content that node is the matching end tag; from an empty element it is the following
    /// node.
    /// </summary>
    internal static void SkipXMLTree(XmlTextReader reader)
    {
      int nDepth = reader.Depth;
      do
      { reader.Read(); }
      while (reader.Depth > nDepth);
    }

    internal static bool FindXMLNode(XmlTextReader reader, string strNode)
    {
      int nDepth = reader.Depth;
      // Stops at the first node named strNode of any type, end tags included, or on leaving the
      // starting depth or the end of input. The final check reports whether the stop was a match.
      while (reader.Read() && reader.Depth >= nDepth)
      {
        if (reader.Name == strNode)
        {
          break;
        }
      }

      return (reader.Name == strNode);
    }

    private static bool MustScaling(TypeCode tc, double scaling)
    {
      // A factor of 1 or 0 means no scaling. Int64, UInt64, Decimal and non-numeric types are
      // never scaled.
      if (scaling != 1 && scaling != 0)
      {
        switch (tc)
        {
          case TypeCode.SByte:
          case TypeCode.Byte:
          case TypeCode.Int16:
          case TypeCode.UInt16:
          case TypeCode.Int32:
          case TypeCode.UInt32:
          case TypeCode.Single:
          case TypeCode.Double:
            return true;
        }
      }
      return false;
    }

    private static object GetAttributeObject(XmlTextReader reader, string name,
      double dftScaling, bool mustScaling, TypeCode typeCode)
    {
      if (typeCode == TypeCode.DateTime)
        return ReadDTAttribute(reader, name);

      // A missing attribute leaves null, and the Convert calls below turn null into 0 for the
      // numeric cases.
      object result = reader.GetAttribute(name);

      // A comma is accepted as decimal separator; for example, "2,5" becomes "2.5" before the
      // invariant parse.
      if ((typeCode == TypeCode.Single || typeCode == TypeCode.Double || mustScaling) && result is string)
        result = (result as string).Replace(',', '.');

      // A scaled value becomes a double here. With a factor of 10, "2.5" gives 25.0, which the
      // Int32 case below turns into 25.
      if (mustScaling)
        result = Convert.ToDouble(result, System.Globalization.CultureInfo.InvariantCulture) * dftScaling;

      switch (typeCode)
      {
        case TypeCode.Boolean:
          result = Convert.ToBoolean(result);
          break;

        case TypeCode.Byte:
          result = Convert.ToByte(result);
          break;

        case TypeCode.SByte:
          result = Convert.ToSByte(result);
          break;

        case TypeCode.Double:
          if (Type.GetTypeCode(result.GetType()) != TypeCode.Double)
            result = Convert.ToDouble(result, System.Globalization.CultureInfo.InvariantCulture);
          break;

        case TypeCode.Int16:
          result = Convert.ToInt16(result);
          break;

        case TypeCode.Int32:
          result = Convert.ToInt32(result);
          break;

        case TypeCode.Int64:
          result = Convert.ToInt64(result);
          break;

        case TypeCode.Single:
          result = Convert.ToSingle(result, System.Globalization.CultureInfo.InvariantCulture);
          break;

        case TypeCode.UInt16:
          result = Convert.ToUInt16(result);
          break;

        case TypeCode.UInt32:
          result = Convert.ToUInt32(result);
          break;

        case TypeCode.UInt64:
          result = Convert.ToUInt64(result);
          break;

        case TypeCode.String:
          // already done
          break;

        // Type codes without a case, such as Char, Decimal or Object, give null.
        default:
          return null;
      }
      return result;
    }

    internal static object GetAttributeObject(XmlTextReader reader, string localName, double dftScaling)
    {
      try
      {
        object value = null;
				// A missing _TypeCode converts to 0, which is TypeCode.Empty and falls to the null
				// result. A missing _Size gives 0 and so selects the single-value path.
				TypeCode theType = (TypeCode)(Convert.ToUInt32(reader.GetAttribute(localName + "_TypeCode")));
				int size = Convert.ToInt32(reader.GetAttribute(localName + "_Size"));
        bool mustScaling = MustScaling((TypeCode)(theType), dftScaling);
				if (size > 0)
				{
					// The writer stores only the short type name, such as "Int32", which
					// Type.GetType does not resolve. In that case the type of the first element
					// decides the array's element type.
					Type itemType = Type.GetType(reader.GetAttribute(localName + "_Type"));
					ArrayList arrList = new ArrayList();
					for (int i = 0; i < size; i++)
						arrList.Add(GetAttributeObject(reader, localName + "_Value_" + i.ToString(),
							dftScaling, mustScaling, theType));
					if (itemType == null)
						itemType = arrList[0].GetType();
					value = arrList.ToArray(itemType);
				}
				else
				{
					value = GetAttributeObject(reader, localName + "_Value", dftScaling, mustScaling, theType);
				}
        return value;
      }
      catch (Exception exp)
      {
        // Any failure is logged and the method returns null.
        Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Common.ConvertFromAttributeFailed", exp.Message);
      }
      return null;
    }

    private static void WriteAttributeObject(XmlTextWriter writer, string name, object value, double scaling, bool mustScaling)
    {
      TypeCode tc = Type.GetTypeCode(value.GetType());
      if (tc == TypeCode.DateTime)
        WriteDTAttribute(writer, name, (DateTime)value);
      else
      {
        if (mustScaling)
          value = Convert.ToDouble(value) / scaling;
        // Invariant culture keeps '.' as separator and writes bools as "True"/"False", which
        // Convert.ToBoolean reads back.
        writer.WriteAttributeString(name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
      }
    }

    internal static void WriteAttributeObject(XmlTextWriter writer, string localName, object Value, double dftScaling)
    {
      if (Value == null)
        return;

      Type t = Value.GetType();
      if (t.IsArray)
      {
        try
        {
          Array arr = Value as Array;  //now in .net framework we can handle 1 dimensional arrays not jagged.
          TypeCode theType = Type.GetTypeCode(t.GetElementType());
          bool mustScaling = MustScaling((TypeCode) theType, dftScaling);
					// The first element decides _Type, so an empty array throws here before any
					// attribute is written, and the failure is only logged.
					writer.WriteAttributeString(localName + "_Type", arr.GetValue(0).GetType().Name);
					writer.WriteAttributeString(localName + "_TypeCode", ((UInt32)theType).ToString());
					// _Size equals the number of _Value_i attributes that follow, with indices 0
					// to Length-1.
					writer.WriteAttributeString(localName + "_Size", arr.Length.ToString());
					for (int i = 0; i < arr.Length; i++)
						WriteAttributeObject(writer, localName + "_Value_" + i.ToString(), arr.GetValue(i), dftScaling, mustScaling);
        }
        catch (Exception ex1)
        {
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Common.ConvertToAttributeFailed", "Array : " + ex1.Message);
        }
      }
      else
      {
        try
        {
          TypeCode theType = Type.GetTypeCode(Value.GetType());
          bool mustScaling = MustScaling((TypeCode)theType, dftScaling);
          writer.WriteAttributeString(localName + "_Type", Value.GetType().Name);
          writer.WriteAttributeString(localName + "_TypeCode", ((UInt32)theType).ToString());
          WriteAttributeObject(writer, localName + "_Value", Value, dftScaling, mustScaling);
        }
        catch (Exception ex1)
        {
          Tools.EventLog.Log(EventSource.Recipe, EventCategory.Error, "Common.ConvertToAttributeFailed", "Single : " + ex1.Message);
        }
      }
    }
	}
}
