/*
 * Computes 32-bit hash values for byte arrays, strings and primitive values, most of them mixing
 * in a position value nPos. The Byte wrappers return the int as its four BitConverter bytes in
 * machine byte order. Byte arrays and strings run two accumulators from one seed. Each step
 * multiplies by 33 through a shift and add and XORs in the next element, and the two are combined
 * with a fixed multiplier at the end. The primitive versions fold the value's bits and add or mix
 * in nPos.
 */
using System;

namespace MelveLor { 
    internal class MyHash {
        #region Data type dependent functions

        #region Update vor v4
        /// <summary>
        /// Reads the first nLen bytes, so nLen must not exceed the array length. Both accumulators
        /// take the same step from the same seed, so they hold equal values when the loop ends.
        /// </summary>
        static internal int HashOfByteArray(byte[] byHash, int nLen) {
            UInt32 uiTemp1;
            UInt32 uiTemp2;

            /*InitHashFunc*/
            Int32 nSeed = 5442;
            Int32 nHashA = nSeed;
            Int32 nHashB = nHashA;

            for(int i = 0; i<nLen; i++) {
                uiTemp1 = byHash[i];
                nHashA = (Int32)((((nHashA << 5) + nHashA) ^ (Int64)uiTemp1));

                uiTemp1 = byHash[i];

                uiTemp2 = (UInt32)((nHashB << 5) + nHashB)&0xFFFFFFFF;
                nHashB = (Int32)(uiTemp2 ^ (UInt64)uiTemp1);
            }

            return (int)((UInt32)nHashA + (UInt32)nHashB * 1562775653);
        }
        #endregion

        static internal byte[] ByteHashOfByteArray(byte[] byHash, int nLen) {
            int nRet = HashOfByteArray(byHash, nLen);
            return BitConverter.GetBytes(nRet);
        }

        /// <summary>
        /// Null or empty strings give 0 for any nPos. nPos multiplies only the second accumulator's
        /// share, so nPos 1 returns the same value as the one-argument overload and nPos 0 leaves
        /// only the first accumulator.
        /// </summary>
        static internal int HashOfString(string str4Hash, int nPos) {
            if (string.IsNullOrEmpty(str4Hash)) return 0;

            UInt32 uiTemp1;
            UInt32 uiTemp2;

            /*InitHashFunc*/
            Int32 nSeed = 5442;
            Int32 nHashA = nSeed;
            Int32 nHashB = nHashA;
            foreach (char c in str4Hash) {
                uiTemp1 = c;
                nHashA = (Int32)((((nHashA << 5) + nHashA) ^ (Int64)uiTemp1));

                // A '\0' char ends the loop after the first accumulator has taken it but before
                // the second has, and characters after it do not count.
                if (c == '\0') { 
                    break;
                }
                uiTemp2 = (UInt32)((nHashB << 5) + nHashB);
                nHashB = (Int32)(uiTemp2 ^ (UInt64)uiTemp1);
            }
            return (int)((UInt32)nHashA + (UInt32)nPos * ((UInt32)nHashB * 1562775653));
        }
        static internal int HashOfString(string str4Hash) {
            if (string.IsNullOrEmpty(str4Hash)) return 0;

            UInt32 uiTemp1;
            UInt32 uiTemp2;

            /*InitHashFunc*/
            Int32 nSeed = 5442;
            Int32 nHashA = nSeed;
            Int32 nHashB = nHashA;
            foreach(char c in str4Hash) {
                uiTemp1 = c;
                nHashA = (Int32)((((nHashA << 5) + nHashA) ^ (Int64)uiTemp1));

                if (c == '\0') { 
                    break;
                }
                uiTemp2 = (UInt32)((nHashB << 5) + nHashB);
                nHashB = (Int32)(uiTemp2 ^ (UInt64)uiTemp1);
            }
            return (int)((UInt32)nHashA + (UInt32)nHashB * 1562775653);
        }
        static internal byte[] ByteHashOfString(string str4Hash) {
            int nRet = HashOfString(str4Hash);
            return BitConverter.GetBytes(nRet);
        }
        static internal int HashOfInt(int n4Hash, int nPos) {
            // Mixes a byte-reversed copy of the value, each byte shifted by a fixed offset, back
            // into the original. On a little-endian machine, 0 with nPos 0 gives bytes 10, 12, 5,
            // 3, read as 50662410; times 33 that is 1671859530, which XOR with 0 returns.
            byte[] byteA = BitConverter.GetBytes(n4Hash);
            byte[] byteB = new byte[4];
            byteB[0] = (byte)(byteA[3] + 10);
            byteB[1] = (byte)(byteA[2] + 12);
            byteB[2] = (byte)(byteA[1] + 5);
            byteB[3] = (byte)(byteA[0] + 3);
            Int32 nComp = BitConverter.ToInt32(byteB, 0);
            nComp = (nPos + nComp + (nComp << 5));
            return n4Hash ^ nComp;
        }
        static internal byte[] ByteHashOfInt(int n4Hash, int nPos) {
            int nRet = HashOfInt(n4Hash, nPos);
            return BitConverter.GetBytes(nRet);
        }
        static internal int HashOfDouble(double dbl4Hash, int nPos) {
            unsafe {
                Int64 i64Value = *(Int64*)&dbl4Hash;
                // + binds tighter than ^, so nPos is added to the low 32 bits before they are
                // XOR-ed with the high 32 bits; 1.0 has low bits 0 and high bits 1072693248, so
                // nPos 0 gives 1072693248.
                return (int)i64Value + nPos ^ (Int32)(i64Value >> 32);
            }
        }
        static internal byte[] ByteHashOfDouble(double dbl4Hash, int nPos) {
            int nRet = HashOfDouble(dbl4Hash, nPos);
            return BitConverter.GetBytes(nRet);
        }
 
        static internal int HashOfBool(bool b4Hash, int nPos) {
            return (nPos + (b4Hash?1:0));
        }
        static internal int HashOfByte(byte by4Hash, int nPos) {
            int nValue = by4Hash;
            // ~ inverts the shifted copy, so the upper bits end up set: byte 0 gives -1, and the
            // result is nPos - 1.
            nValue   |= ~(nValue << 16);
            return nValue + nPos;
        }
        static internal int HashOfChar(char c4Hash, int nPos) {
            Int32 nValue = c4Hash;
            // Copies the char code into both 16-bit halves: 'A' (65) gives 4259905 before nPos is
            // added.
            nValue |= (nValue << 16);
            return (nValue) + nPos;
        }
        static internal int HashOfShort(short s4Hash, int nPos) {
            // The sign-extended shift fills the upper half and the mask clears the top bit, so -1
            // gives int.MaxValue before nPos is added.
            return (((ushort)s4Hash | (s4Hash<<16))&0x7fffffff) + nPos;
        }
        static internal int HashOfLong(long l4Hash, int nPos) {
            // XORs the high 32 bits into the low 32 bits, then adds nPos.
            return ((int)(l4Hash ^ (l4Hash >>32))) + nPos;
        }
        static internal int HashOfFloat(float ft4Hash, int nPos) {
            unsafe {
                // Uses the float's raw bit pattern: 1.0f is 1065353216.
                Int32 nValue = *(Int32*)&ft4Hash;
                return nValue + nPos;
            }
        }
        static internal int HashOfUShort(ushort us4Hash, int nPos) {
            return us4Hash + nPos;
        }
        static internal int HashOfUInt(uint u4Hash, int nPos) {
            // Same scheme as HashOfInt, with the offsets in a different order and a multiplier of
            // 65 (shift by 6 plus one) instead of 33.
            byte[] byteA = BitConverter.GetBytes(u4Hash);
            byte[] byteB = new byte[4];
            byteB[0] = (byte)(byteA[3] + 3);
            byteB[1] = (byte)(byteA[2] + 5);
            byteB[2] = (byte)(byteA[1] + 10);
            byteB[3] = (byte)(byteA[0] + 12);
            unsafe {
                Int32 nComp = *(Int32*)&u4Hash;
                Int32 nValue = BitConverter.ToInt32(byteB, 0);
                nValue = (nPos + nValue + (nValue << 6));
            return nComp ^ nValue;
            }
        }
        static internal int HashOfULong(ulong u4Hash, int nPos) {
            unsafe {
                ulong ONew = (u4Hash);
                // The bits are read as signed; the two halves are XOR-ed before nPos is added.
                Int64 i64Value = *(Int64*)&ONew;
                return ((int)i64Value ^ (Int32)(i64Value >> 32)) + nPos;
            }
        }
        #endregion
    }
}
