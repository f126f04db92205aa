/*
 * Holds one alarm history record as plain fields (IDs, language ID, state, in, acknowledge and out
 * times, message, group and class data), and derives a display alarm name from either the explicit
 * alarm name or the message skeleton.
 */
using System;
using System.Linq;
using System.Text;
using MelveLor.Alarm;

namespace MelveLor.Internals.Alarm
   {
   internal class HistoricalEntry
      {
      #region === MEMBERS ===
      internal uint uiHistoricalID;
      internal uint uiAlarmID;
      internal int nLCID;
      internal AlarmStates State;
      internal string strStateText;
      internal string strStateTextID;
      internal DateTime dtInTime;
      internal DateTime dtAckTime;
      internal DateTime dtOutTime;
      internal string strParam1;
      internal int nParam2;
      internal string strMsgText;
      internal string strMsgTextSkeleton;
      internal int nPriority;
      internal int nActivationCounter;
      internal string strGroupName;
      internal string strGroupText;
      internal string strGroupTextID;
      internal string strClassName;
      internal string strFileName;
      internal CAlarmClassDefinition ClassDef;
      internal CAlarmGroupDefinition GroupDef;
      internal string strAlarmName;
      internal string strText;
      #endregion members

      #region === PROPERTIES === (1)
      internal string AlarmName
         {
         get 
            {
            // With an explicit alarm name the group name is prefixed with a dot, so group "Pumps"
            // and alarm "P1" give "Pumps.P1". Otherwise strMsgTextSkeleton must be non-null, since
            // it is read unguarded.
            if(!string.IsNullOrEmpty(strAlarmName))
               {
               StringBuilder strBld = new StringBuilder(strGroupName);
               strBld.Append(".");
               strBld.Append(strAlarmName);
               return strBld.ToString();
               }
            // The skeleton's first character is always dropped. For "#ABC|x" the "|" sits at 4, so
            // Substring(1, 3) gives "ABC". With no "|" after index 1, everything after the first
            // character is returned.
            if(strMsgTextSkeleton.StartsWith("@")) 
               return strMsgTextSkeleton.Substring(1);
            int nPos = strMsgTextSkeleton.IndexOf("|");
            if(nPos > 1)
               return strMsgTextSkeleton.Substring(1, nPos - 1);
            return strMsgTextSkeleton.Substring(1);
            }
         }
      #endregion properties

      #region === CONSTRUCTOR === (1)
      public HistoricalEntry()
            { }
      #endregion constructor
      }
   }
