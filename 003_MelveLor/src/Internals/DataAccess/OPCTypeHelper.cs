/*
 * Wraps one OPCDataTypes code and derives facts about it: bit width, numeric range, a zero-filled
 * default value, and conversion from text. A helper can be built from an enum value or from a type
 * name such as "VT_I4"; in both cases the stored code carries no VT_ARRAY flag. The stored code
 * then drives every other member. CalcMinMax runs once in each constructor to fill Min and Max,
 * and the other members switch on the code each time they are called. StringToType is static, so
 * it can map a name to a code without creating a helper.
 */
using System;
using Next_Generation_Driver;

namespace MelveLor.Internals.DataAccess
{
    internal class OPCTypeHelper
    {
        private OPCDataTypes m_OPCType;
        /// <summary>
        /// Both limits stay 0 for any type that CalcMinMax does not list, such as VT_DATE, VT_BSTR
        /// and VT_STRUCT.
        /// </summary>
        private double m_dftMinValue;
        private double m_dftMaxValue;

        internal OPCDataTypes Value
        {
            get { return m_OPCType; }
        }

        public double Min
        {
            get { return m_dftMinValue; }
        }

        public double Max
        {
            get { return m_dftMaxValue; }
        }

        /// <summary>
        /// Maps the element type to a fixed bit width: VT_BOOL and VT_NULL give 1, VT_BSTR gives 8
        /// like the byte types, and VT_DATE gives 64 like VT_R8.
        /// </summary>
        public int NumberOfBits
        {
            get
            {
                switch (m_OPCType)
                {
                    case OPCDataTypes.VT_EMPTY:
                        {
                            return 0;
                        }
                    case OPCDataTypes.VT_BOOL:
                    case OPCDataTypes.VT_NULL:
                        {
                            return 1;
                        }
                    case OPCDataTypes.VT_BSTR:
                    case OPCDataTypes.VT_I1:
                    case OPCDataTypes.VT_UI1:
                        {
                            return 8;
                        }
                    case OPCDataTypes.VT_I2:
                    case OPCDataTypes.VT_UI2:
                        {
                            return 16;
                        }
                    case OPCDataTypes.VT_R4:
                    case OPCDataTypes.VT_UI4:
                    case OPCDataTypes.VT_INT:
                    case OPCDataTypes.VT_UINT:
                    case OPCDataTypes.VT_I4:
                        {
                            return 32;
                        }
                    case OPCDataTypes.VT_R8:
                    case OPCDataTypes.VT_DATE:
                        {
                            return 64;
                        }
                }

                // Any type not listed above, including VT_STRUCT, ends up here. Callers get -1
                // rather than an exception.
                return -1;
            }
        }

        internal OPCTypeHelper(OPCDataTypes type)
        {
            // Clears the array flag and keeps the element type, so VT_ARRAY|VT_I4 is stored as
            // VT_I4. Array types therefore give the same Min, Max, bit count and zero object as
            // their scalar type.
            if ((type & OPCDataTypes.VT_ARRAY) == OPCDataTypes.VT_ARRAY)
                m_OPCType = type & (~OPCDataTypes.VT_ARRAY);
            else
                m_OPCType = type;

            // Must follow the assignment to m_OPCType, because CalcMinMax reads that field.
            CalcMinMax();
        }

        /// <summary>
        /// Gets its code from StringToType, which never sets the array flag. An unknown or empty
        /// name gives VT_EMPTY, with both limits left at 0.
        /// </summary>
        public OPCTypeHelper(string Type)
        {
            m_OPCType = StringToType(Type);
            CalcMinMax();
        }

        /// <summary>
        /// Builds the zero value for the stored type. A positive arraySize gives an array of that
        /// length; zero or a negative size gives a single boxed scalar of the matching .NET type.
        /// For example, VT_UI2 with size 3 gives a UInt16[3] of zeros, and with size 0 it gives
        /// (UInt16)0.
        /// </summary>
        internal object GetTypedZeroObject(int arraySize)
        {
            object returnObj = null;

            int count;
            switch (m_OPCType)
            {
                case OPCDataTypes.VT_EMPTY:
                case OPCDataTypes.VT_NULL:
                    {
                        returnObj = null;
                        break;
                    }
                case OPCDataTypes.VT_I2:
                    {
                        if (arraySize > 0)
                        {
                            short[] values = new short[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = 0;
                            returnObj = values;
                        }
                        else
                            returnObj = (short)0;
                        break;
                    }
                case OPCDataTypes.VT_I4:
                case OPCDataTypes.VT_INT:
                    {
                        if (arraySize > 0)
                        {
                            int[] values = new int[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = 0;
                            returnObj = values;
                        }
                        else
                            returnObj = (int)0;
                        break;
                    }
                case OPCDataTypes.VT_R4:
                    {
                        if (arraySize > 0)
                        {
                            float[] values = new float[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = 0;
                            returnObj = values;
                        }
                        else
                            returnObj = (float)0;
                        break;
                    }
                case OPCDataTypes.VT_R8:
                    {
                        if (arraySize > 0)
                        {
                            double[] values = new double[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = 0;
                            returnObj = values;
                        }
                        else
                            returnObj = (double)0;
                        break;
                    }
                case OPCDataTypes.VT_DATE:
                    {
                        if (arraySize > 0)
                        {
                            // DateTime.MinValue serves as the zero for dates, both for each array
                            // element and for the scalar.
                            DateTime[] values = new DateTime[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = DateTime.MinValue;
                            returnObj = values;
                        }
                        else
                            returnObj = DateTime.MinValue;
                        break;
                    }
                case OPCDataTypes.VT_BSTR:
                    {
                        if (arraySize > 0)
                        {
                            string[] values = new string[arraySize];
                            // Each element is set to an empty string. A freshly created string
                            // array would otherwise hold nulls.
                            for (count = 0; count < arraySize; count++)
                                values[count] = "";
                            returnObj = values;

                        }
                        else
                            returnObj = "";
                        break;
                    }
                case OPCDataTypes.VT_BOOL:
                    {
                        if (arraySize > 0)
                        {
                            bool[] values = new bool[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = false;
                            returnObj = values;
                        }
                        else
                            returnObj = (bool)false;
                        break;
                    }
                case OPCDataTypes.VT_I1:
                    {
                        if (arraySize > 0)
                        {
                            sbyte[] values = new sbyte[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = 0;
                            returnObj = values;
                        }
                        else
                            returnObj = (sbyte)0;
                        break;
                    }
                case OPCDataTypes.VT_UI1:
                    {
                        if (arraySize > 0)
                        {
                            byte[] values = new byte[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = 0;
                            returnObj = values;
                        }
                        else
                            returnObj = (byte)0;
                        break;
                    }
                case OPCDataTypes.VT_UI2:
                    {
                        if (arraySize > 0)
                        {
                            UInt16[] values = new UInt16[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = 0;
                            returnObj = values;
                        }
                        else
                            returnObj = (UInt16)0;
                        break;
                    }
                case OPCDataTypes.VT_UI4:
                case OPCDataTypes.VT_UINT:
                    {
                        if (arraySize > 0)
                        {
                            UInt32[] values = new UInt32[arraySize];
                            for (count = 0; count < arraySize; count++)
                                values[count] = 0;
                            returnObj = values;
                        }
                        else
                            returnObj = (UInt32)0;
                        break;
                    }
            }

            // Types without a case, such as VT_STRUCT, and the VT_EMPTY and VT_NULL cases all
            // return null.
            return returnObj;
        }

        /// <summary>
        /// Reads a type name by testing a few characters at fixed positions instead of matching the
        /// whole string. Any name not recognised gives VT_EMPTY rather than an exception.
        /// </summary>
        internal static OPCDataTypes StringToType(string strType)
        {
            try
            {
                if (strType == null) return OPCDataTypes.VT_EMPTY;
                int len = strType.Length;
                // An empty string is handled just like null: both return VT_EMPTY.
                if (len <= 0) return OPCDataTypes.VT_EMPTY;

                if (strType.StartsWith("VT_"))
                {
                    // The character after "VT_" picks the family. A bare "VT_" has no index 3, so
                    // the read throws, and the catch below returns VT_EMPTY.
                    switch (strType[3])
                    {
                        case 'R':
                            {
                                // Each branch checks the length before reading a later index, so a
                                // short name such as "VT_R" returns VT_EMPTY instead of throwing.
                                if (len < 5) return OPCDataTypes.VT_EMPTY;
                                switch (strType[4])
                                {
                                    case '4': return OPCDataTypes.VT_R4;
                                    case '8': return OPCDataTypes.VT_R8;
                                }
                                return OPCDataTypes.VT_EMPTY;
                            }

                        case 'I':
                            {
                                if (len < 5) return OPCDataTypes.VT_EMPTY;
                                switch (strType[4])
                                {
                                    case '1': return OPCDataTypes.VT_I1;
                                    case '2': return OPCDataTypes.VT_I2;
                                    case '4': return OPCDataTypes.VT_I4;
                                }
                                return OPCDataTypes.VT_EMPTY;
                            }

                        case 'B':
                            {
                                if (len < 5) return OPCDataTypes.VT_EMPTY;
                                // Only index 4 is tested, so a name whose fifth character is 'S'
                                // maps to VT_BSTR, and one whose fifth character is 'I' or 'O'
                                // maps to VT_BOOL.
                                switch (strType[4])
                                {
                                    case 'S': return OPCDataTypes.VT_BSTR;
                                    case 'I':
                                    case 'O': return OPCDataTypes.VT_BOOL;
                                }
                                return OPCDataTypes.VT_EMPTY;
                            }

                        case 'D':
                            {
                                if (len < 5) return OPCDataTypes.VT_EMPTY;
                                if (strType[4] == 'A') return OPCDataTypes.VT_DATE;
                                return OPCDataTypes.VT_EMPTY;
                            }

                        case 'U':
                            {
                                // The U names are read at index 5, past the 'I' in "VT_UI". For
                                // example, "VT_UI4" has '4' there and maps to VT_UI4. A
                                // fifth-index 'E' maps to VT_STRUCT.
                                if (len < 6) return OPCDataTypes.VT_EMPTY;
                                switch (strType[5])
                                {
                                    case '1': return OPCDataTypes.VT_UI1;
                                    case '2': return OPCDataTypes.VT_UI2;
                                    case '4': return OPCDataTypes.VT_UI4;
                                    case 'E':
                                        {
                                            return OPCDataTypes.VT_STRUCT;
                                        }
                                }
                                return OPCDataTypes.VT_EMPTY;
                            }
                    }
                    return OPCDataTypes.VT_EMPTY;
                }
                else if (strType == "Struct")
                {
                    return OPCDataTypes.VT_STRUCT;
                }
                return OPCDataTypes.VT_EMPTY;
            }
            catch (Exception)
            {
                // Any exception thrown during parsing ends up as VT_EMPTY.
                return OPCDataTypes.VT_EMPTY;
            }
        }

        /// <summary>
        /// Converts text to a boxed value of the stored element type through System.Convert, which
        /// uses the current culture. A null or empty string gives null before the switch runs.
        /// </summary>
        public object StringToValue(string ValueString)
        {
            if (string.IsNullOrEmpty(ValueString)) return null;

            // Masks out the array flag, so an array type parses as a single element of its base
            // type.
            switch (m_OPCType & (~OPCDataTypes.VT_ARRAY))
            {
                case OPCDataTypes.VT_EMPTY:
                case OPCDataTypes.VT_NULL:
                case OPCDataTypes.VT_STRUCT:
                    {
                        return null;
                    }
                case OPCDataTypes.VT_I2:
                    {
                        // Convert throws FormatException for text that is not a number and
                        // OverflowException for a value out of range. For example, "70000"
                        // overflows Int16. This method does not catch either exception.
                        return Convert.ToInt16(ValueString);
                    }
                case OPCDataTypes.VT_I4:
                case OPCDataTypes.VT_INT:
                    {
                        return Convert.ToInt32(ValueString);
                    }
                case OPCDataTypes.VT_R4:
                    {
                        return Convert.ToSingle(ValueString);
                    }
                case OPCDataTypes.VT_R8:
                    {
                        return Convert.ToDouble(ValueString);
                    }
                case OPCDataTypes.VT_DATE:
                    {
                        return Convert.ToDateTime(ValueString);
                    }
                case OPCDataTypes.VT_BSTR:
                    {
                        // Strings come back unchanged, with no conversion.
                        return ValueString;
                    }
                case OPCDataTypes.VT_BOOL:
                    {
                        return Convert.ToBoolean(ValueString);
                    }
                case OPCDataTypes.VT_I1:
                    {
                        return Convert.ToSByte(ValueString);
                    }
                case OPCDataTypes.VT_UI1:
                    {
                        return Convert.ToByte(ValueString);
                    }
                case OPCDataTypes.VT_UI2:
                    {
                        return Convert.ToUInt16(ValueString);
                    }
                case OPCDataTypes.VT_UI4:
                case OPCDataTypes.VT_UINT:
                    {
                        return Convert.ToUInt32(ValueString);
                    }
            }

            // Reached for any code without a case, such as an unknown type. The result is null,
            // just as for VT_STRUCT.
            return null;
        }

        /// <summary>
        /// Sets Min and Max from the .NET limits of the element type. Types without a case keep
        /// both limits at 0.
        /// </summary>
        private void CalcMinMax()
        {
            switch (m_OPCType & (~OPCDataTypes.VT_ARRAY))
            {
                case OPCDataTypes.VT_EMPTY:
                case OPCDataTypes.VT_NULL:
                case OPCDataTypes.VT_STRUCT:
                    {
                        break;
                    }
                case OPCDataTypes.VT_I2:
                    {
                        m_dftMaxValue = Int16.MaxValue;
                        m_dftMinValue = Int16.MinValue;
                        break;
                    }
                case OPCDataTypes.VT_I4:
                case OPCDataTypes.VT_INT:
                    {
                        m_dftMaxValue = Int32.MaxValue;
                        m_dftMinValue = Int32.MinValue;
                        break;
                    }
                case OPCDataTypes.VT_R4:
                    {
                        // Single.MinValue is the most negative finite float, about -3.4e38, not
                        // the smallest positive value. The float range is therefore symmetric
                        // around zero.
                        m_dftMaxValue = Single.MaxValue;
                        m_dftMinValue = Single.MinValue;
                        break;
                    }
                case OPCDataTypes.VT_R8:
                    {
                        m_dftMaxValue = Double.MaxValue;
                        m_dftMinValue = Double.MinValue;
                        break;
                    }
                case OPCDataTypes.VT_BOOL:
                    {
                        // Booleans get the numeric range 0 to 1.
                        m_dftMaxValue = 1d;
                        m_dftMinValue = 0;
                        break;
                    }
                case OPCDataTypes.VT_I1:
                    {
                        m_dftMaxValue = SByte.MaxValue;
                        m_dftMinValue = SByte.MinValue;
                        break;
                    }
                case OPCDataTypes.VT_UI1:
                    {
                        m_dftMaxValue = Byte.MaxValue;
                        // Unsigned types start at 0. The maximum is the .NET MaxValue, such as 255
                        // for VT_UI1.
                        m_dftMinValue = 0;
                        break;
                    }
                case OPCDataTypes.VT_UI2:
                    {
                        m_dftMaxValue = UInt16.MaxValue;
                        m_dftMinValue = 0;
                        break;
                    }
                case OPCDataTypes.VT_UI4:
                case OPCDataTypes.VT_UINT:
                    {
                        m_dftMaxValue = UInt32.MaxValue;
                        m_dftMinValue = 0;
                        break;
                    }
            }
        }
    }
}
