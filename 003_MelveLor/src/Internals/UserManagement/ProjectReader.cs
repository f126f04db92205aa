/*
 * Loads the user management configuration from the project XML branch and then from a separate
 * runtime file that overlays changes made while running: user groups with their rights and users,
 * right definitions, and the policy and runtime sections. ReadProjectBranch walks the branch's
 * children and hands each known section to its reader with the project flag set. It then calls
 * ReadRuntimeFile, which checks a version comment and reads the same sections with the flag
 * cleared, so existing definitions are looked up by name and updated instead of created. Each
 * group is checked against a CRC computed from its name, level and rights, and all results go into
 * the shared UserSystemManager from UMC.SysConti. A CorruptedUserfileException calls
 * OnCorruptedFile, and the read ends with false.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using System.Xml;


namespace MelveLor.Internals.UserManagement
{
    class ProjectReader : MelveLor.Internals.Project.IProjectReader
    {
        internal ProjectReader()
        {
        }

        public string RootElementName
        {
            // Name of the element this reader handles in the project file.
            get { return "UserSystem"; }
        }

        internal bool ReadRuntimeFile()
        {
            XmlTextReader reader = null;

            UserSystemManager usm = UMC.SysConti;
            
            try
            {
                string strFilename = usm.RuntimeFileName;
                System.IO.FileInfo fi = new System.IO.FileInfo(strFilename);
                // A missing runtime file only makes the method return false.
                if (!fi.Exists)
                    return false;

                reader = new XmlTextReader(strFilename);
                reader.WhitespaceHandling = WhitespaceHandling.None;

                bool bFormatCorrect = false;

                // Scans for the root element, and the node right after it must be a comment
                // holding "1.0" or "1.1". The scan stops at the first root element either way, so
                // a missing or different version comment rejects the file.
                while (reader.Read())
                {
                    if (reader.Name == "MelveLorUserManagementFile")
                    {
                        reader.Read();
                        if (reader.NodeType == XmlNodeType.Comment)
                        {
                            if (reader.Value == "1.0" || reader.Value == "1.1")
                                bFormatCorrect = true;
                        }
                        break;
                    }
                }
                if (!bFormatCorrect)
                {
                    reader.Close();
                    return false;
                }

                // Sections are read while the depth stays at least that of the version comment,
                // which sits inside the root element.
                int nParentDepth = reader.Depth;
                bool bRead = false;

                while (reader.Read() && reader.Depth >= nParentDepth)
                {
                    switch (reader.Name)
                    {
                        case "RuntimeConfig":
                            // Each section reader gets false here, the runtime mode; in that mode
                            // ReadUserGroups and ReadRights look definitions up by name.
                            if (UMC.SysConti.RuntimeConfig.ReadRuntimeConfig(reader, false))
                                bRead = true;
                            break;

                        case "UserPolicies":
                            if (UMC.SysConti.UserConfig.ReadUserPolicies(reader, false))
                                bRead = true;
                            break;

                        case "PasswordPolicies":
                            if (UMC.SysConti.PasswordConfig.ReadPasswordPolicies(reader, false))
                                bRead = true;
                            break;

                        case "UserGroups":
                            if (ReadUserGroups(reader, false))
                                bRead = true;
                            break;

                        case "Rights":
                            if (ReadRights(reader, false))
                                bRead = true;
                            break;

                        case "BadPassWords":
                            if (UMC.SysConti.PasswordConfig.ForbiddenPasswords.ReadForbiddenPasswords(reader, false))
                                bRead = true;
                            break;
                    }
                }

                reader.Close();

                // Called once, after every section has been read, and only when parsing got this
                // far without an exception.
                UMC.SysConti.VerifyGroupRights();

                // True if at least one section reader succeeded.
                return bRead;
            }
            catch (CorruptedUserfileException ex)
            {
                usm.OnCorruptedFile();
                if (reader != null)
                    reader.Close();
                Tools.EventLog.Log(EventSource.UserManagement, EventCategory.Fatal, "UserManagement.InvalidRuntimeFile", ex.Message);
                return false;
            }
            catch (Exception)
            {
                if (reader != null)
                    reader.Close();
                return false;
            }
        }

        public bool ReadProjectBranch(XmlTextReader reader)
        {
            int nParentDepth = reader.Depth;
            bool bRead = false;

            try
            {
                // Only children deeper than the branch element are handled; the loop stops on the
                // branch's end node.
                while (reader.Read() && reader.Depth > nParentDepth)
                {
                    switch (reader.Name)
                    {
                        case "Settings":
                            if (ReadSettings(reader))
                                bRead = true;
                            break;

                        case "RuntimeConfig":
                            if (UMC.SysConti.RuntimeConfig.ReadRuntimeConfig(reader, true))
                                bRead = true;
                            break;

                        case "PasswordPolicies":
                            if (UMC.SysConti.PasswordConfig.ReadPasswordPolicies(reader, true))
                                bRead = true;
                            break;

                        case "UserPolicies":
                            if (UMC.SysConti.UserConfig.ReadUserPolicies(reader, true))
                                bRead = true;
                            break;

                        case "UserGroups":
                            if (ReadUserGroups(reader, true))
                                bRead = true;
                            break;

                        case "Rights":
                            if (ReadRights(reader, true))
                                bRead = true;
                            break;

                        case "BadPassWords":
                            if (UMC.SysConti.PasswordConfig.ForbiddenPasswords.ReadForbiddenPasswords(reader, true))
                                bRead = true;
                            break;
                    } 

                } 

                // The runtime file is read after the project branch, so its values are applied on
                // top; its result does not change the return value.
                ReadRuntimeFile();

                return bRead;
            }
            catch (CorruptedUserfileException ex)
            {
                UMC.SysConti.OnCorruptedFile();
                while ((reader.Depth > nParentDepth) && (reader.Read()));
                Tools.EventLog.Log(EventSource.UserManagement, EventCategory.Fatal, "UserManagement.CorruptedRuntimeFile", ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                while ((reader.Depth > nParentDepth) && (reader.Read()));
                Tools.EventLog.ExceptionLog(EventSource.UserManagement, EventCategory.Error, "UserManagement.ReaderExc", ex, ex.Message);
                return false;
            }
        }

        private bool ReadUserGroups(XmlTextReader reader, bool readProjectConfig)
        {
            int nParentDepth = reader.Depth;
            // An empty element with no attributes counts as success.
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return true;

            UserSystemManager usm = UMC.SysConti;

            bool bRead = false;
            bool bUseAuthorization = usm.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Rights;
            bool bNoNode = false;

            // bNoNode lets the loop reuse the current node without another Read. When the first
            // node read inside a group is already back at the group's depth or above, the reader
            // is left on it, and that node is handled as the next group.
            while ((bNoNode == true && (reader.Depth > nParentDepth)) || reader.Read() && reader.Depth > nParentDepth)
            {
                bNoNode = false;
                UserGroupDefinition grp = null;
                bool bNew = false;

                // In project mode every group is new. In runtime mode the group is found by its
                // Name attribute and created only when absent, and ChangedDuringRuntime defaults
                // to true when the attribute is missing.
                if (readProjectConfig)
                {
                    bNew = true;
                    grp = new UserGroupDefinition();
                }
                else
                {
                    string strName = MelveLor.Internals.XML.XMLTools.ReadStringAttribute(reader, "Name", "");
                    grp = usm.GetGroupDef(strName);
                    if (grp == null)
                    {
                        grp = new UserGroupDefinition();
                        bNew = true;
                    }
                    grp.ChangedDuringRuntime = MelveLor.Internals.XML.XMLTools.ReadBoolAttribute(reader, "ChangedDuringRuntime", !readProjectConfig);
                }

                int nCheckCrc = 0;

                // Runtime groups not marked changed keep their project attributes; their nCheckCrc
                // stays 0, and the CRC check below is skipped for them as well.
                if ((grp.ChangedDuringRuntime) || readProjectConfig)
                {
                    grp.ReadGroupAttributes(reader, readProjectConfig, out nCheckCrc);
                }

                ArrayList lstRights = new ArrayList();
                ArrayList lstUsers = new ArrayList();

                // Child nodes are read until the depth falls back to the group's level; Rights and
                // Users subtrees are handed to their readers.
                int nCheckLevel = reader.Depth;
                bool checkNoNode = true;
                if (!reader.IsEmptyElement)
                {
                    while (reader.Read())
                    {
                        if (reader.Depth <= nCheckLevel)
                        {
                            if (checkNoNode)
                            {
                                bNoNode = true;
                                checkNoNode = false;
                            }
                            break;
                        }

                        checkNoNode = false;

                        switch (reader.Name)
                        {
                            case "Rights":
                                ReadGroupRights(reader, lstRights, readProjectConfig);
                                break;

                            case "Users":
                                ReadGroupUsers(reader, lstUsers, grp, readProjectConfig);
                                break;
                        } 

                        if (reader.Depth <= nCheckLevel)
                        {
                            break;
                        }
                    } 
                }

                // A group with no name is logged and skipped, together with the rights and users
                // collected for it.
                if (String.IsNullOrEmpty(grp.Name))
                {
                    Tools.EventLog.Log(EventSource.UserManagement, EventCategory.Warning, "UserManagement.GroupWithNoName");
                    continue;
                }

                if ((grp.ChangedDuringRuntime) || readProjectConfig)
                {
                    // The CRC input is name, level and rights in file order: group "Ops" at level
                    // 3 with rights "Read" and "Write" gives "Ops3ReadWrite". A mismatch with the
                    // stored value drops the group.
                    string strCheck = grp.Name + grp.Level.ToString();
                    foreach (string strRight in lstRights)
                        strCheck += strRight;

                    int nNewCrc = usm.CryptString(strCheck);
                    if (!(nNewCrc == nCheckCrc))
                    {
                        Tools.EventLog.Log(EventSource.UserManagement, EventCategory.Error, "UserManagement.CorruptGroup", grp.Name);
                        continue;
                    }
                }

                bRead = true;

                // Project mode sets the collected rights and users; runtime mode adds them, and
                // adds rights only for groups marked changed.
                if (readProjectConfig)
                {
                    grp.SetRights(lstRights);
                    grp.SetUsers(lstUsers);
                }
                else
                {
                    if (grp.ChangedDuringRuntime)
                    {
                        if (lstRights != null)
                            grp.AddRightsFromRuntimeFile(lstRights);
                    }
                    if (lstUsers != null)
                        grp.AddUsersFromRuntimeFile(lstUsers);
                }

                // Making sure that all users of this group are in the global
                // user definitions list.
                foreach (UserDefinition usrDef in lstUsers)
                {
                    usm.AddUserDef(usrDef);
                }

                // Only groups that passed the name and CRC checks and were not already known get
                // registered.
                if (bNew)
                    usm.AddGroupDef(grp);

            } // while reader

            return bRead;
        }

        private bool ReadGroupRights(XmlTextReader reader, ArrayList lstRights, bool bReadNew)
        {
            int nParentDepth = reader.Depth;
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return true;

            // Every node inside the Rights element with a non-empty Name attribute counts as a
            // right, whatever its element name; end nodes have no attributes and are passed over.
            while (reader.Read() && reader.Depth > nParentDepth)
            {
                string strName = reader.GetAttribute("Name");
                if ((strName != null) && (strName.Length > 0))
                    lstRights.Add(strName);
            }
            return lstRights.Count > 0;
        }

        private bool ReadGroupUsers(XmlTextReader reader, ArrayList lstUsers, UserGroupDefinition grp, bool readProjectConfig)
        {
            int nParentDepth = reader.Depth;
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return true;

            UserSystemManager usm = UMC.SysConti;
            bool lastNodeType = false;

            bool bReadError = false;
            // ReadUserAttributes reports through lastNodeType that the reader has already moved
            // on, and then no extra Read is made; otherwise the loop advances the reader itself.
            bool bReadNext = reader.Read();
            while (bReadNext && reader.Depth > nParentDepth)
            {
                UserDefinition usr = null;
                bool bNew = false;
                // Project mode always creates the user; runtime mode finds it by Name and marks it
                // changed.
                if (readProjectConfig)
                {
                    usr = new UserDefinition();
                    bNew = true;
                }
                else
                {
                    string strName = MelveLor.Internals.XML.XMLTools.ReadStringAttribute(reader, "Name", "");
                    usr = usm.GetUserDef(strName);
                    if (usr == null)
                    {
                        usr = new UserDefinition();
                        bNew = true;
                    }
                    usr.ChangedDuringRuntime = true;
                }

                if (usr.Group == null)
                {
                    usr.Group = grp;
                }

                // A failed read is recorded, but the loop goes on with the next user; the method
                // returns false if any user failed.
                if (!usr.ReadUserAttributes(reader, grp.Name, out lastNodeType))
                {
                	bReadError = true;
                }
                else
                {
                    // A user coming from another group is first removed from that group's list.
                    // Since a user with no group is given grp just above, new users never trigger
                    // that removal.
                    if ((usr.Group != null) && (usr.Group != grp))
                        usr.Group.RemoveUser(usr);
                    usr.Group = grp;

                    // Only new users go into lstUsers; existing ones are already held by the
                    // manager.
                    if (bNew)
                    {
                        lstUsers.Add(usr);
                    }
                }

                if (!lastNodeType)
                    bReadNext = reader.Read();
            }

            return !bReadError;
        }

        private bool ReadSettings(XmlTextReader reader)
        {
            try
            {
                int nParentLevel = reader.Depth;
                if (reader.IsEmptyElement && !reader.HasAttributes)
                    return true;

                UserSystemManager usm = UMC.SysConti;

                // AuthorizationMode is read as an int, 1 when absent, and cast to the enum.
                // ReadRights checks this value when it runs, so Settings has to come before Rights
                // in the branch for the mode to affect it.
                usm.AuthorizationSystem = (MelveLor.UserManagement.AuthorizationSystemTypes)MelveLor.Internals.XML.XMLTools.ReadIntAttribute(reader, "AuthorizationMode", 1);

                // Password policy attributes are also read from this Settings element.
                usm.PasswordConfig.ReadOldPasswordPolicies(reader);

                return true;
            }
            catch (Exception ex)
            {
                Tools.EventLog.ExceptionLog(EventSource.UserManagement, EventCategory.Error, "UserManagement.ReadProjectExc", ex, reader.Name, reader.NodeType, ex.Message);
                return false;
            }
        }

        private bool ReadRights(XmlTextReader reader, bool bReadNew)
        {
            int nParentLevel = reader.Depth;
            if (reader.IsEmptyElement && !reader.HasAttributes)
                return true;

            UserSystemManager usm = UMC.SysConti; 

            bool bRead = true;
            // Right definitions are read only when the authorization system is Rights; otherwise
            // the subtree is passed over node by node. bRead stays true either way.
            bool bUseAuthorization = usm.AuthorizationSystem == MelveLor.UserManagement.AuthorizationSystemTypes.Rights;

            while (reader.Read() && reader.Depth > nParentLevel)
            {
                if (bUseAuthorization && reader.NodeType == XmlNodeType.Element)
                {
                    bool bNew = false;
                    RightDefinition right = null;
                    // Project mode creates every right; runtime mode updates an existing right
                    // found by Name and marks it changed.
                    if (bReadNew)
                    {
                        right = new RightDefinition();
                        bNew = true;
                    }
                    else
                    {
                        string strName = MelveLor.Internals.XML.XMLTools.ReadStringAttribute(reader, "Name", "");
                        right = usm.GetRightDef(strName);
                        if (right == null)
                        {
                            right = new RightDefinition();
                            bNew = true;
                        }
                        right.ChangedDuringRuntime = true;
                    }

                    right.ReadRightAttributes(reader);
                    // A new right that AddRightDefinition refuses is only logged and does not make
                    // the method return false.
                    if (bNew)
                    {
                        if (!usm.AddRightDefinition(right))
                            Tools.EventLog.Log(EventSource.UserManagement, EventCategory.Warning, "UserManagement.CantAddRight", right.Name);
                    }
                }
            } // while

            return bRead;
        }
    } // class ProjectReader
} // namespace MelveLor.Internals.UserManagement
