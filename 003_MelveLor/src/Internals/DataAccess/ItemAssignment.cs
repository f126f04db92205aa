/*
 * Parses and applies an item address that narrows a base item to a structure member, an array
 * element, a single bit or a bit range, written as Base<Struct[index].bit> or
 * Base<Struct[index].first..last>. The string constructor splits such an address into flags in
 * m_type plus the separate parts, and FormatedName rebuilds the address from them. GetValue
 * extracts the addressed part from a whole item value for reading. GetProcessValue merges a value
 * to be written into the current item value, and CheckForChanges decides whether a new item value
 * alters the addressed part. BitMask is computed lazily and cached, and the setters that change
 * bit position or count reset the cache.
 */
using System;

namespace MelveLor.Internals.DataAccess 
{
    internal class ItemAssignment
    {
        private int m_bitCount = 0;
        /// <summary>
        /// A value of 0 means the mask is not yet computed; BitMask fills it on first use.
        /// </summary>
        private long m_bitMask = 0L;

        /// <summary>
        /// Combination of ItemAccessType flags; Default means the whole item is addressed.
        /// </summary>
        private ItemAccessType m_type;
        private int m_bitNo;
        private string m_baseItemAlias;
        private string m_structAlias;
        private int m_arrayIndex;

        internal ItemAccessType AccessType { get { return m_type; } }

        internal bool SingleBitType { get { return ((m_type & ItemAccessType.SingleBit) != ItemAccessType.Default); } }
        internal bool BitSectionType { get { return ((m_type & ItemAccessType.BitSection) != ItemAccessType.Default); } }

        internal bool ArrayElementType { get { return ((m_type & ItemAccessType.ArrayElement) != ItemAccessType.Default); } }

        internal bool StructureElementType { get { return ((m_type & ItemAccessType.StructureElement) != ItemAccessType.Default); } }

        /// <summary>
        /// Setting a bit number marks single-bit access and invalidates the cached mask.
        /// </summary>
        internal int BitNo 
        {
            get { return m_bitNo; }
            set 
            {
                m_bitMask = 0;
                m_bitNo = value;
                m_type |= ItemAccessType.SingleBit; 
            }
        }
        
        /// <summary>
        /// A value of 0 clears both bit flags, and 1 or less means a single bit with count 0. A
        /// larger count is taken only while m_bitNo + value stays below 32; otherwise flags and
        /// count stay as they were. Example: with BitNo 28, a count of 4 is ignored (28 + 4 = 32),
        /// while 3 sets a section.
        /// </summary>
        internal int BitCount 
        {
            get { return m_bitCount; }
            set 
            {
                m_bitMask = 0;
                if (value == 0) 
                {
                    m_type &= ~ItemAccessType.BitSection;
                    m_type &= ~ItemAccessType.SingleBit;
                }

                else if (value <= 1)
                {
                    m_bitCount = 0;
                    m_type |= ItemAccessType.SingleBit;
                }
                else if ( ( m_bitNo + value) < 32 )
                {
                    m_bitCount= value;
                    m_type |= ItemAccessType.BitSection;
                }
            }
        }

        internal string BaseItemAlias { get { return m_baseItemAlias; } }

        internal string StructAlias { get { return m_structAlias; } }

        /// <summary>
        /// Rebuilds the address form that the string constructor parses. For example, base Var,
        /// struct S, index 3 and bits 2 to 5 give Var&lt;S[3].2..5&gt;, because the end is printed
        /// as BitNo + BitCount.
        /// </summary>
        internal string FormatedName 
        { 
            get 
            {
                if (m_type == ItemAccessType.Default)
                    return this.m_baseItemAlias;
                string strItemID = this.m_baseItemAlias + "<";
                if (this.StructureElementType) 
                    strItemID += this.m_structAlias;

                if (this.ArrayElementType) 
                    strItemID += string.Format("[{0}]", this.m_arrayIndex);

                if (this.SingleBitType) 
                    strItemID += string.Format(".{0}", this.m_bitNo);

                else if (this.BitSectionType )
                    strItemID += string.Format(".{0}..{1}", m_bitNo, this.m_bitNo + this.BitCount);
                strItemID = strItemID + '>';
                return strItemID;
            }
        }

        internal int ArrayIndex 
        {
            // Reads as -1 whenever the array flag is not set, whatever m_arrayIndex holds.
            get {return (this.ArrayElementType ? this.m_arrayIndex : -1 ); }
            set 
            {
                // Any negative value removes array access.
                if (value <= -1) 
                {
                    this.m_type &= ~ItemAccessType.ArrayElement;
                    this.m_arrayIndex = -1;
                    return;
                }
                this.m_arrayIndex= value;
                this.m_type |= ItemAccessType.ArrayElement;
            }
        }

        /// <summary>
        /// Sets bits m_bitNo through m_bitNo + m_bitCount inclusive. A single bit (count 0) gives
        /// one bit, and bits 2..5 (count 3) give 0x3C. Without bit access the result is -1, that
        /// is, all bits.
        /// </summary>
        internal long BitMask 
        {
            get 
            {
                if ((this.m_type & (ItemAccessType.SingleBit | ItemAccessType.BitSection)) == ItemAccessType.Default)
                    return -1;
                if (this.m_bitMask != 0L)
                    return this.m_bitMask;
                for (int i = this.m_bitNo; i <= (this.m_bitNo + this.m_bitCount); i++)
                    this.m_bitMask += 1L << i;
                return this.m_bitMask;
            }
        }

        internal long InverseBitMask { get { return ~this.BitMask; } }

        /// <summary>
        /// A null source yields a Default assignment with bit number -1 and mask -1. A copy reads
        /// ArrayIndex through its getter, so a non-array source copies -1, and the mask is reset so
        /// it is recomputed.
        /// </summary>
        internal ItemAssignment(ItemAssignment tocopy)
        {
            if (tocopy == null)
            {
                this.m_arrayIndex = -1;
                this.m_bitCount = 0;
                this.m_bitNo = -1;
                this.m_type = ItemAccessType.Default;
                this.m_bitMask = -1L; 
                return;
            }
            this.m_arrayIndex = tocopy.ArrayIndex;
            this.m_baseItemAlias = tocopy.BaseItemAlias;
            this.m_structAlias = tocopy.StructAlias;
            this.m_bitCount = tocopy.BitCount ;
            this.m_bitNo = tocopy.m_bitNo;
            this.m_type = tocopy.AccessType;
            this.m_bitMask = 0L;
        }

        /// <summary>
        /// Parsing starts at the last '&lt;', which must not be the first character, and the last
        /// character is dropped as the closing bracket. Trace for Var&lt;S[3].2..5&gt;: the inner
        /// text gives end bit 5 after '..' and start bit 2 after the last '.', so BitNo is 2, the
        /// count is 3 and the type is BitSection. The trailing [3] adds ArrayElement with index 3,
        /// and the remaining S becomes the structure alias.
        /// </summary>
        internal ItemAssignment(string strItemID)
        {
            this.m_type = ItemAccessType.Default;
            int lastNameBracket = strItemID.LastIndexOf('<');
            if (lastNameBracket > 0)
            {
                this.m_baseItemAlias = strItemID.Substring(0, lastNameBracket);
                string strFurnish = strItemID.Substring(lastNameBracket + 1, strItemID.Length - lastNameBracket - 2);
                int bitStart = -1;
                int bitEnd = -1;
                int sectBitPointerIndex = strFurnish.LastIndexOf("..");
                if (sectBitPointerIndex > 0)
                {
                    // If a number fails to parse, the text is kept and ends up in the structure
                    // alias; for example, Var<a.b> gives struct alias a.b and no bit access.
                    try
                    {
                        bitEnd = int.Parse(strFurnish.Substring(sectBitPointerIndex + 2));
                        strFurnish = strFurnish.Substring(0, sectBitPointerIndex);
                    }
                    catch { }
                }
                int bitPointerIndex = strFurnish.LastIndexOf('.');
                if (bitPointerIndex >= 0)
                {
                    try
                    {
                        bitStart = int.Parse(strFurnish.Substring(bitPointerIndex + 1));
                        strFurnish = strFurnish.Substring(0, bitPointerIndex);
                    }
                    catch { }
                }
                if(bitStart >= 0)
                {
                    this.m_bitNo = bitStart;
                    // An end bit that is not above the start bit falls back to single-bit access.
                    if (bitEnd > 0 && bitEnd > bitStart )
                    {
                        this.m_bitCount = bitEnd - bitStart; 
                        this.m_type = ItemAccessType.BitSection;
                    }
                    else
                        this.m_type = ItemAccessType.SingleBit;
                    
                }
                if (strFurnish.EndsWith("]"))
                {
                    int arrayIndex = -1;
                    int lastElementBracket = strFurnish.LastIndexOf('[');
                    if (lastElementBracket >= 0)
                    {
                        try
                        {
                            arrayIndex = int.Parse(strFurnish.Substring(lastElementBracket + 1, strFurnish.Length - lastElementBracket - 2));
                            strFurnish = strFurnish.Substring(0, lastElementBracket);
                            // A negative index is removed from the text but sets no array flag.
                            if (arrayIndex >= 0)
                            {
                                this.m_type = this.m_type | ItemAccessType.ArrayElement;
                                this.m_arrayIndex = arrayIndex;
                            }
                        }
                        catch { }
                    }
                }
                if (!String.IsNullOrEmpty(strFurnish))
                {
                    this.m_type = this.m_type | ItemAccessType.StructureElement;
                    this.m_structAlias = strFurnish;
                }
                return;
            }
            this.m_baseItemAlias = strItemID;
        }

        /// <summary>
        /// Only bit addresses accept a written value: bool is accepted only for single bits, while
        /// the integer types, char and Single are accepted for both bit forms. Other types and
        /// non-bit addresses return false, and a null value throws on GetType.
        /// </summary>
        internal bool CheckObjectType(object value)
        {
            if (!this.BitSectionType && !this.SingleBitType)
                return false;
            TypeCode typeCode = Type.GetTypeCode(value.GetType());
            switch (typeCode)
            {
                case TypeCode.Boolean:
                    return this.SingleBitType;

                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// For array addresses, an array value is reduced to its element, or null when the index is
        /// out of range; a non-array value is used as it is. Single bits then yield a bool and
        /// sections yield the shifted field; for example, 60 with bits 2..5 (mask 0x3C) gives (60
        /// &amp; 60) &gt;&gt; 2 = 15.
        /// </summary>
        internal object GetValue(object value)
        {
            object result = value;
            if (this.ArrayElementType)
            {
                Array valueAsArray = value as Array;
                if (valueAsArray != null)
                {
                    if (valueAsArray.Length > this.ArrayIndex && this.ArrayIndex > -1)
                        result = valueAsArray.GetValue(this.ArrayIndex);
                    else
                        return null;
                }
            }
            if (this.SingleBitType)
            {
                long number = Convert.ToInt64(result);
                return (number & this.BitMask) != 0L;
            }
            if (this.BitSectionType)
            {
                long number = Convert.ToInt64(result);
                return (number & this.BitMask) >> this.BitNo;
            }
            return result;
        }

        /// <summary>
        /// Read-modify-write: the current word is the array element, or the whole value when it is
        /// not an array or is too short. That word gets the bit set or cleared, or the section
        /// replaced, and is returned as long. Example: current 0xFF, section 2..5, value 3 gives
        /// 0xFF &amp; ~0x3C = 0xC3, then OR 3 &lt;&lt; 2 gives 0xCF. Values rejected by
        /// CheckObjectType come back unchanged, and a conversion error returns null.
        /// </summary>
        internal object GetProcessValue(object currentValue, object value)
        {
            if (this.AccessType == ItemAccessType.Default)
                return value;
            try
            {
                long currentData = 0L;
                if (!this.CheckObjectType(value))
                    return value;

                if (this.ArrayElementType)
                {
                    Array currAsArray = currentValue as Array;
                    if (currAsArray == null || currAsArray.Length <= this.ArrayIndex)
                        currentData = Convert.ToInt64(currentValue);
                    else
                        currentData = Convert.ToInt64(currAsArray.GetValue(this.ArrayIndex));
                }
                else
                    currentData = Convert.ToInt64(currentValue);
                if (this.SingleBitType)
                {
                    if (Convert.ToBoolean(value))
                        currentData |= 1L << this.BitNo;
                    else
                        currentData &= ~(1L << this.BitNo);
                    return currentData;
                }
                if (this.BitSectionType)
                {
                    currentData &= (long)this.InverseBitMask;
                    currentData |= Convert.ToInt64(value) << this.BitNo;
                    return currentData;
                }
            }
            catch (Exception ex)
            {
                string strTest = ex.Message;
                return null;
            }
            return value;
        }

        /// <summary>
        /// Both null means no change, and a new value after null means a change. For bit addresses
        /// the masked new word is compared with the old value shifted up to BitNo, so oldValue is
        /// expected in the form GetValue returns: an old true at bit 3 becomes 8, which matches a
        /// new word with bit 3 set. Other addresses report a change whenever oldValue is non-null.
        /// </summary>
        internal bool CheckForChanges(object oldValue, object newValue)
        {
            if (oldValue == null && newValue == null)
                return false;

            if (oldValue == null && newValue != null)
                return true;

            if (newValue is Array && this.ArrayElementType)
            {
                Array newAsArray = newValue as Array;
                // An array too short for the index counts as unchanged.
                if (newAsArray.Length <= this.ArrayIndex)
                    return false;
                else
                    newValue = newAsArray.GetValue(this.ArrayIndex);
            }

            if (this.SingleBitType || this.BitSectionType)
            {
                long oldLong = Convert.ToInt64(oldValue);
                long newLong= Convert.ToInt64(newValue);
                return (newLong & this.BitMask) != (oldLong << this.BitNo);
            }
            return true;
        }
    }
}
