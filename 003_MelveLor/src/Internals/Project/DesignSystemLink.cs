/*
 * Late-binds to a design-time assembly loaded by strong name and forwards calls, through
 * reflection, to one instance of a type inside it. Connect must succeed before any other call,
 * since each forwarding method invokes on the cached type and instance. Before that, or after
 * Disconnect, the calls throw internally and return their failure value. Methods with outputs pass
 * a ParameterModifier marking the by-reference slots, then read the results from the argument
 * array, which reflection updates after the call. Failures come back as false, 0, an empty string
 * or the input value instead of exceptions.
 */
using System;
using System.Reflection;

namespace MelveLor.Internals.Project {
    internal class DesignSystemLink {
        /// <summary>
        /// Returns at once if all three references are already set. Otherwise it loads the assembly
        /// by name, public key token, version and culture, gets the type (throwing if it is
        /// absent), and creates an instance with the parameterless constructor. Any failure returns
        /// false. A failure after the load leaves m_a set but the instance null, so the next call
        /// tries again.
        /// </summary>
        internal bool Connect() {
            if (m_a != null && m_t != null && m_instance != null) return true;
            try {
                AssemblyName an = new AssemblyName();
                an.Name = "MelveLor.Standard.Client.Design";
                byte[] bt = new byte[8] { 0x3d, 0x70, 0xd0, 0xe6, 0x45, 0x10, 0x24, 0x1c };
                an.SetPublicKeyToken(bt);
                Version v = new Version("6.4.0.0");
                an.Version = v;
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(0x7f);
                an.CultureInfo = ci;
                m_a = System.Reflection.Assembly.Load(an);
                m_t = m_a.GetType("MelveLor.PDBLink.CompactPDBLinker", true);
                m_instance = Activator.CreateInstance(m_t);   // constructs CompactPDBLinker()
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Drops all three references, so the next Connect starts over.
        /// </summary>
        internal void Disconnect() {
            m_instance = null;
            m_t = null;
            m_a = null;
        }

        /// <summary>
        /// Reads communicator.ProjectInfo.ProjectPath by reflection and appends FileTools.DirSep
        /// when the path does not already end with it, so "proj" becomes "proj" plus the separator;
        /// a missing property or null value yields an empty string.
        /// </summary>
        private string RetrieveCommunicatorProjectPath(object communicator) {
            try {
                Type uptype = communicator.GetType();
                PropertyInfo process = uptype.GetProperty("ProjectInfo");
                object comProcItemName = process.GetValue(communicator, null);
                Type comProcItemType = comProcItemName.GetType();
                PropertyInfo comProcItemTypep = comProcItemType.GetProperty("ProjectPath");
                object objPath = comProcItemTypep.GetValue(comProcItemName, null);
                string strPath = objPath.ToString();
                if (!strPath.EndsWith(FileTools.DirSep)) strPath += FileTools.DirSep;
                return strPath;
            } catch {
                return "";
            }

        }

        /// <summary>
        /// Forwards the project name and communicator. If the call returns without throwing, the
        /// project path and name are written into the system configuration before its result is
        /// cast, whatever bool it returned; a throw or a non-bool result gives false.
        /// </summary>
        internal bool EnterDesignMode(string strProject, object communicator) {
            try {
                object[] arParam = new object[2];
                arParam[0] = strProject;
                arParam[1] = communicator;
                object objRet = m_t.InvokeMember("EnterDesignMode",
                    BindingFlags.InvokeMethod, null, m_instance, arParam, null, null, null);
                SC.SysConti.SystemConfig.ProjectPath = RetrieveCommunicatorProjectPath(communicator);
                SC.SysConti.SystemConfig.ProjectName = strProject;
                return (bool)objRet;
            } catch {
                return false;
            }
        }

        internal void ExitDesignMode() {
            try {
                m_t.InvokeMember("ExitDesignMode",
                    BindingFlags.InvokeMethod, null, m_instance, null, null, null, null);
            } catch {
            }
        }

        /// <summary>
        /// The first argument is passed as an empty string, and slots 2 to 5 are marked by-ref to
        /// match the four outputs. Outputs are copied back only when the call returns true;
        /// otherwise, or on exception, they keep the defaults set at the top.
        /// </summary>
        internal bool GetItemInfo(string strItem, out int nType, out string strItemText,
             out string strDisplayUnitText, out string strProcessUnitText) {
            nType = 0;
            strItemText = "";
            strDisplayUnitText = "";
            strProcessUnitText = "";
            try {
                object[] arParam = new object[6];
                arParam[0] = "";
                arParam[1] = strItem;
                arParam[2] = nType;
                arParam[3] = strItemText;
                arParam[4] = strDisplayUnitText;
                arParam[5] = strProcessUnitText;
                ParameterModifier[] arMod = new ParameterModifier[1];
                arMod[0] = new ParameterModifier(6);
                arMod[0][0] = false;
                arMod[0][1] = false;
                arMod[0][2] = true;
                arMod[0][3] = true;
                arMod[0][4] = true;
                arMod[0][5] = true;
                object objRet = m_t.InvokeMember("GetItemInfo", BindingFlags.InvokeMethod, null, m_instance, arParam, arMod, null, null);
                bool bRet = (bool)objRet;
                if (bRet) {
                    nType = (int)arParam[2];
                    strItemText = (string)arParam[3];
                    strDisplayUnitText = (string)arParam[4];
                    strProcessUnitText = (string)arParam[5];
                }
                return bRet;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Same by-ref pattern with slots 1 to 6 as outputs; a false result or an exception leaves
        /// an empty family name, size 0 and all style flags false.
        /// </summary>
        internal bool GetFontProperties(string strClassName, out string strFamilyName, out float ftSize, out bool bBold,
            out bool bStrike, out bool bUnderline, out bool bItalic) {
            strFamilyName = "";
            ftSize = 0f;
            bBold = false;
            bStrike = false;
            bUnderline = false;
            bItalic = false;
            try {
                object[] arParam = new object[7];
                arParam[0] = strClassName;
                arParam[1] = strFamilyName;
                arParam[2] = ftSize;
                arParam[3] = bBold;
                arParam[4] = bStrike;
                arParam[5] = bUnderline;
                arParam[6] = bItalic;
                ParameterModifier[] arMod = new ParameterModifier[1];
                arMod[0] = new ParameterModifier(7);
                arMod[0][0] = false;
                arMod[0][1] = true;
                arMod[0][2] = true;
                arMod[0][3] = true;
                arMod[0][4] = true;
                arMod[0][5] = true;
                arMod[0][6] = true;
                object objRet = m_t.InvokeMember("GetFontProperties",
                    BindingFlags.InvokeMethod, null, m_instance, arParam, arMod, null, null);
                bool bRet = (bool)objRet;
                if (bRet) {
                    strFamilyName = (string)arParam[1];
                    ftSize = (float)arParam[2];
                    bBold = (bool)arParam[3];
                    bStrike = (bool)arParam[4];
                    bUnderline = (bool)arParam[5];
                    bItalic = (bool)arParam[6];
                }
                return bRet;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// On a false result the key itself becomes the text, but on an exception strText stays
        /// empty; the fourth by-ref slot is never passed back to the caller.
        /// </summary>
        public bool GetServerText(string strServer, string strKey, out string strText) {
            strText = "";
            try {
                object[] arParam = new object[4];
                string dummyResult = "";
                arParam[0] = strServer;
                arParam[1] = strKey;
                arParam[2] = strText;
                arParam[3] = dummyResult;
                ParameterModifier[] arMod = new ParameterModifier[1];
                arMod[0] = new ParameterModifier(4);
                arMod[0][0] = false;
                arMod[0][1] = false;
                arMod[0][2] = true;
                arMod[0][3] = true;
                object objRet = m_t.InvokeMember("GetServerText",
                    BindingFlags.InvokeMethod, null, m_instance, arParam, arMod, null, null);
                bool bRet = (bool)objRet;
                if (bRet)
                    strText = (string)arParam[2];
                else
                    strText = strKey;
                return bRet;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Like GetServerText without the server argument: the key is the fallback text on false,
        /// and the text is empty on exception.
        /// </summary>
        public bool GetText(string strKey, out string strText) {
            strText = "";
            try {
                object[] arParam = new object[3];
                string dummyResult = "";
                arParam[0] = strKey;
                arParam[1] = strText;
                arParam[2] = dummyResult;
                ParameterModifier[] arMod = new ParameterModifier[1];
                arMod[0] = new ParameterModifier(3);
                arMod[0][0] = false;
                arMod[0][1] = true;
                arMod[0][2] = true;
                object objRet = m_t.InvokeMember("GetText",
                    BindingFlags.InvokeMethod, null, m_instance, arParam, arMod, null, null);
                bool bRet = (bool)objRet;
                if (bRet)
                    strText = (string)arParam[1];
                else
                    strText = strKey;
                return bRet;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Returns the language count; both arrays are taken from the by-ref slots only when it is
        /// positive, otherwise they stay null, and an exception gives 0.
        /// </summary>
        public int GetProjectLanguages(out int[] nLCIDs, out string[] strNames) {
            nLCIDs = null;
            strNames = null;
            try {
                object[] arParam = new object[2];
                arParam[0] = nLCIDs;
                arParam[1] = strNames;
                ParameterModifier[] arMod = new ParameterModifier[1];
                arMod[0] = new ParameterModifier(2);
                arMod[0][0] = true;
                arMod[0][1] = true;
                object objRet = m_t.InvokeMember("GetProjectLanguages",
                    BindingFlags.InvokeMethod, null, m_instance, arParam, arMod, null, null);
                int iCnt = (int)objRet;
                if (iCnt > 0) {
                    nLCIDs = (int[])arParam[0];
                    strNames = (string[])arParam[1];
                }
                return iCnt;
            } catch {
                return 0;
            }
        }

        /// <summary>
        /// Returns whatever the linked method returns; on any exception, including a call before
        /// Connect, it returns the item ID unchanged.
        /// </summary>
        public string FindDesignMultiplexItem(string strItemID) {
            try {
                object[] arParam = new object[1];
                arParam[0] = strItemID;
                ParameterModifier[] arMod = new ParameterModifier[1];
                arMod[0] = new ParameterModifier(1);
                arMod[0][0] = false;
                object objRet = m_t.InvokeMember("FindDesignMultiplexItem", BindingFlags.InvokeMethod, null, m_instance,
                    arParam, arMod, null, null);
                return (string)objRet;
            } catch {
                return strItemID;
            }
        }
        /// <summary>
        /// Loaded assembly, linked type and its instance; Connect treats the link as live only when
        /// all three are set.
        /// </summary>
        private Assembly m_a = null;
        private Type m_t = null;
        private object m_instance = null;
    }
}
