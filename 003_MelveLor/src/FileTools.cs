using System;
using System.Windows.Forms;
using System.IO;

namespace MelveLor
{
    class FileTools
    {
        internal static string DirSep
        {
            get { return (System.IO.Path.DirectorySeparatorChar.ToString()); }
        }

        /// <summary>
        /// First substitutes the replaceable file path parameters and returns the
        /// complete file path.
        /// </summary>
        /// <param name="strSkeleton">A path containing parameters like #ProjectDir#</param>
        /// <returns>Expanded file path</returns>
        internal static string ExpandPath(string strSkeleton)
        {
            try
            {
                MelveLor.Internals.Project.SystemsContainer container = MelveLor.Internals.Project.SC.SysConti;
                string strProjectDir = container.SystemConfig.ProjectPath;
                string strProjectName = container.SystemConfig.ProjectName;

                // Drops the project path's last character, assumed to be a trailing separator; an
                // empty path becomes the separator itself.
                if ((strProjectDir == null) || (strProjectDir.Length == 0))
                    strProjectDir = FileTools.DirSep;
                else if (strProjectDir != FileTools.DirSep)
                    strProjectDir = strProjectDir.Substring(0, strProjectDir.Length - 1);

                if (!String.IsNullOrEmpty(strSkeleton))
                {
                    string strPath = strSkeleton.Replace("#ProjectName#", strProjectName);
                    return strPath.Replace("#ProjectDir#", strProjectDir);
                }
                // An empty skeleton yields the project directory.
                return strProjectDir;
            }
            catch (Exception)
            {
                return FileTools.DirSep;
            }
        }

        /// <summary>
        /// Method to process a file path. First replace the tokens and then ensure,
        /// that the directory exists. 
        /// </summary>
        /// <param name="strDesiredPath">A path containing parameters like #ProjectDir#</param>
        /// <returns>The expanded path or the directory separator if the path does not exist</returns>
        internal static string EnsurePath(string strDesiredPath)
        {
            return (EnsurePath(strDesiredPath, false));
        }

        /// <summary>
        /// Method to process a file path. First replace the tokens and then ensure,
        /// that the directory exists. If the flag is true, desiredPath
        /// has to be a full name including the filename.
        /// </summary>
        /// <param name="desiredPath">A path containing parameters like #ProjectDir#</param>
        /// <param name="withFilename">Flag to check for directory with full file name</param>
        /// <returns>The expanded path or the directory separator if the path does not exist</returns>
        internal static string EnsurePath(string desiredPath, bool withFilename)
        {
            try
            {
                string strPath;
                bool bTrimmed = false;
                int totlen = 0;
                // A trailing separator is removed before expansion and added back on success, so
                // the result keeps the caller's form.
                if ((desiredPath != null) && !withFilename)
                {
                    totlen = desiredPath.Length;
                    if (totlen > 1)
                        bTrimmed = desiredPath.EndsWith(FileTools.DirSep);
                }
                strPath = FileTools.ExpandPath((bTrimmed) ?
                    desiredPath.Substring(0, totlen - 1) : desiredPath);

                string ret = CreatePath(strPath, withFilename);

                if (Directory.Exists(ret))
                    return (bTrimmed) ? strPath + FileTools.DirSep : strPath;

                // Failure is signalled by the separator alone, never by null, so callers get a
                // usable but root-relative path.
                return FileTools.DirSep;
            }
            catch (Exception)
            {
                return FileTools.DirSep;
            }
        }

        /// <summary>
        /// Ensure that the destination folder exists. If called with true as bWithFilename,
        /// the destination is a file name with path. Otherwise directories.
        /// </summary>
        internal static string CreatePath(string strPath, bool bWithFilename)
        {
            try
            {
                // With a file name, only its directory is created; the returned value is that
                // directory, or null on failure.
                string strExpanded = (bWithFilename) ? Path.GetDirectoryName(strPath) : strPath;

                Directory.CreateDirectory(strExpanded);

                return strExpanded;
            }
            catch
            {
                return null;
            }
        }
    }
}
