/*
 * Holds the runtime records for language switching: a lazily built shared manager, per-language
 * font choices, text entries, and constant parameters packed into text keys. A key beginning with
 * '$' carries '|'-separated fields. Each field is either '#' plus 16 hex digits for a double, or a
 * one-character prefix plus escaped text. ConstantParameter parses such keys and writes values
 * back in the same field shapes, and TextEntry attaches the parsed parameters to a text.
 * Parameters are then read in order through Next until it returns null, and ResetIndex lets them
 * be read again.
 */
using System;
using System.Text;
using System.Globalization;
using System.Drawing;

namespace MelveLor.Internals.LanguageSwitching

{
    internal class LSC
    {
        static LanguageSwitchingManager m_man = null;

        /// <summary>
        /// Builds the manager and adds the system texts only on the first read, so every later
        /// caller shares the same instance and the texts loaded then.
        /// </summary>
        internal static LanguageSwitchingManager SysConti
        {
            get
            {
                if ( m_man == null )
                {
                    m_man = new LanguageSwitchingManager();
                    m_man.AddSystemTexts();
                }

                return m_man;
            }
        }
    }

    internal class FontEntry
    {
        internal string strFamily;
        internal float ftSize;
        internal FontStyle eStyle;
    }

    internal class FontClassEntry
    {
        internal int nDefaultIndex;
        internal string strCurrentFont;
        internal string[] strFonts;

        /// <summary>
        /// Picks the font for the language at nIndex. A null or empty entry falls back to the entry
        /// at nDefaultIndex, and then to "Arial8", so strCurrentFont is never left null or empty.
        /// </summary>
        internal void ChangeLanguage(int nIndex)
        {
            strCurrentFont = strFonts[nIndex];
            if ( ( strCurrentFont == null ) || ( strCurrentFont.Length == 0 ) )
            {
                strCurrentFont = strFonts[nDefaultIndex];
                if ( (strCurrentFont == null ) || (strCurrentFont.Length == 0 ) )
                    strCurrentFont="Arial8";
            }
        }
    }

    internal class ConstantParameter
    {
        private static char[] HEX2ASCII={'0','1','2','3','4','5','6','7',
                                            '8','9','A','B','C','D','E','F'};
        private int _cpIndex;
        private object[] _parameterArray = null;

        internal ConstantParameter( object[] paramArray )
        {
            _parameterArray = paramArray;
            _cpIndex=0;
        }

        /// <summary>
        /// Parses a key such as "$Name|#000000000000F03F|$x". The part before the first '|' is
        /// skipped, so two values follow: 1.0 and "x". A key that is null, empty, not starting with
        /// '$', or without any '|' leaves the array null.
        /// </summary>
        internal ConstantParameter( string strKey )
        {
            _parameterArray = null;
            _cpIndex=0;

            if ( (strKey == null) || (strKey.Length==0) || ( strKey[0]!='$' ) )
                return;

            string[]    strArray = strKey.Split(new char[]{'|'});

            if ( strArray.Length<=1 )
                return;

            // There is one slot per field after the first. A field that fails to parse is stored
            // as "", so the positions of later values do not shift.
            _parameterArray  = new object[strArray.Length-1];

            for ( int n = 1; n < strArray.Length; n++ )
            {
                try 
                {
                    if ( strArray[n][0]=='#' )
                    {
                        string strF = "";
                        // Reads the hex digits in byte pairs from the end back to the start,
                        // reversing the byte order written by ToString. "000000000000F03F" becomes
                        // "3FF0000000000000", whose bits are the double 1.0. A field shorter than
                        // 17 characters makes Substring throw and ends up as "".
                        for  ( int i = 0; i < 8; i++ )
                        {
                            strF+=strArray[n].Substring(15-2*i,2);
                        }

                        _parameterArray[n-1]=BitConverter.Int64BitsToDouble( 
                                Int64.Parse( strF, NumberStyles.AllowHexSpecifier  ) );
                    }
                    else
                    {
                        // The escapes are undone in one left-to-right pass: "\%" becomes
                        // "|" and "\\" becomes "\".
                        _parameterArray[n-1] = UnescapeField( strArray[n].Substring(1) );
                    }
                }

                catch (Exception )
                {
                    _parameterArray[n-1]="";
                }
            }
        }

        /// <summary>
        /// Walks the text once so each escape pair is consumed whole. A backslash that is last, or
        /// not followed by '\' or '%', is kept as it is.
        /// </summary>
        private static string UnescapeField( string strText )
        {
            StringBuilder strb = new StringBuilder();
            for ( int i = 0; i < strText.Length; i++ )
            {
                if ( strText[i] == '\\' && i + 1 < strText.Length
                     && ( strText[i+1] == '\\' || strText[i+1] == '%' ) )
                {
                    i++;
                    strb.Append( strText[i] == '%' ? '|' : '\\' );
                }
                else
                    strb.Append( strText[i] );
            }
            return strb.ToString();
        }

        public override string ToString()
        {
            if ( _parameterArray == null )
                return "";

            StringBuilder strbInDol = new StringBuilder();

            foreach ( object oType in _parameterArray )
            {
                strbInDol.Append( '|' );

                TypeCode    eCode = Type.GetTypeCode( oType.GetType() );

                if (eCode == TypeCode.String )
                {
                    // Backslashes are doubled before '|' turns into "\%", so the backslash added
                    // by that escape is not doubled itself. For example, "a|b\c" becomes
                    // "$a\%b\\c".
                    StringBuilder strbTemp = new StringBuilder( "$"+oType );
                    strbTemp.Replace("\\","\\\\");
                    strbTemp.Replace("|","\\%");

                    strbInDol.Append( strbTemp );
                }
                else
                {
                    double dVal;

                    // A DateTime is stored as its OLE Automation date, so parsing returns it as a
                    // plain double, not a DateTime.
                    if ( eCode == TypeCode.DateTime)
                        dVal =  ((DateTime) (oType)).ToOADate();
                    else
                        dVal =  Convert.ToDouble(oType);

                    strbInDol.Append( '#' );

                    // Writes the bytes in the order GetBytes returns them, high nibble first. On a
                    // little-endian machine, 1.0 gives "#000000000000F03F".
                    byte[]  baVal = BitConverter.GetBytes( dVal );

                    foreach ( byte b in baVal )
                    {
                        int nBibLib = (((b )>>4 )& 0xf);

                        strbInDol.Append( HEX2ASCII[nBibLib] );
                        nBibLib = (((b) )& 0xf);
                        strbInDol.Append( HEX2ASCII[nBibLib] );
                    }
                }
            }
            return strbInDol.ToString();
        }

        internal void ResetIndex()
        {
            _cpIndex = 0;
        }
        /// <summary>
        /// Returns the values in order, and null once they run out or when there are none.
        /// </summary>
        internal object Next 
        {
            get 
            {
                if ( _parameterArray == null )
                    return null;

                if ( _parameterArray.Length <= _cpIndex )
                    return null;
                return _parameterArray[_cpIndex++];
            }
        }
    }

    /// <summary>
    /// A text set through Text wins over a system text. With neither set, the text reads as "".
    /// </summary>
    internal class TextEntry
    {
        private string  m_strText="";
        private bool    m_bValid=false;
        private bool    m_bIsSystemText = false;
        private string  m_strSystemText = "";
        private ConstantParameter    _ConstParameter = null;

        internal ConstantParameter  ConstantParameter
        {
            get { return _ConstParameter; }
            set { _ConstParameter = value; }
        }
        internal bool IsSystemText
        {
            get { return m_bIsSystemText; }
        }

        internal string SystemText
        {
            get { return m_strSystemText; }
            set
            {
                m_bIsSystemText = true;
                m_strSystemText = value;
            }
        }

        internal bool Valid
        {
            get { return m_bValid; }
            set { m_bValid = value; }
        }

        internal string Text
        {
            get
            {
                if ( m_bValid )
                    return m_strText;

                if ( IsSystemText )
                    return SystemText;

                return m_bValid ? m_strText : "";
            }
            set
            {
                m_bValid = true;
                m_strText = value;
            }
        }

        /// <summary>
        /// Clears earlier parameters first, so a key that is null, empty or lacks a leading '$'
        /// leaves the entry with none.
        /// </summary>
        internal void ExtractConstantParameters( string strKey )
        {
            _ConstParameter = null;

            if ( (String.IsNullOrEmpty( strKey )) || ( strKey[0]!='$' ) )
                return;

            _ConstParameter = new ConstantParameter( strKey );
        }

        internal string[]    strParams=null;
    }

    internal class InternalPrjLng
    {
        internal int    LCID=0;
        internal string strName="";
    }
}
