#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using MelveLor.Forms.Printing; 
using MelveLor.Forms.Alarm;
using MelveLor.Project;
using MelveLor.Internals.Forms;
using MelveLor.Internals.Alarm;
using MelveLor.Forms.Design;

#endregion

namespace MelveLor.Forms.Printing.Alarm
{
	/// <summary>
	/// HistoricalAlarmTable
	/// </summary>
    [ToolboxBitmapAttribute(typeof(HistoricalAlarmTable), "Resources.ToolboxBitmaps.HistoricalAlarmTable.bmp")]
    [Designer(typeof(XTableDesigner))]
	public class HistoricalAlarmTable : AlarmTable
	{
        /// <summary>
        /// Initializes the class HistoricalAlarmTable.
        /// </summary>
        /// <remarks>
        /// The constructor of the base class is called as well.
        /// </remarks>
		public HistoricalAlarmTable():base()
		{
			//During the design mode, it should always be shown stopped...
			this.m_TableLock = true;
		}

        /// <summary>
        /// Performs actions which are neccessary for control startup.
        /// </summary>
        protected override void OnStartUp()
		{
			// The table lock set in the constructor is meant for design mode only; it is
			// released here before the base sequence runs.
			this.m_TableLock = false;
			base.OnStartUp();


		}

        #region ByPass to table properties

        #region ByPass for the table

        /// <summary>
        /// Automatic fill up of the alarm list if the size changes.
        /// </summary>
        [DefaultValue(true)]
        [Description("Automatic fill up of the alarm list if the size changes.")]			
        [Category(CategoryDescriptions.Design)]
        public new bool AutoFillUp
        {
            get
            {
                // These properties only redeclare the base members with new attributes so the
                // designer shows this control's defaults and category; reading and writing always
                // reach the base value.
                return base.AutoFillUp;
            }
            set
            {
                base.AutoFillUp = value;
            }
        }

        /// <summary>
        /// Enables the calculating of auto ColumnWidth
        /// </summary>
        [DefaultValue(true)]
        [Description("Enables the calculating of auto ColumnWidth")]
        [Category(CategoryDescriptions.Design)]
        public new bool AutoColumnWidth
        {
            get
            {
                return base.AutoColumnWidth;
            }
            set
            {
                // A DefaultValue differing from the base's own initial value would make the
                // designer skip serializing a value the control does not actually start with.
                base.AutoColumnWidth = value;
            }
        }

        /// <summary>
        /// Controls the background color of even items
        /// </summary>
        [Description("Controls the background color of even items")]
        [Category(CategoryDescriptions.Design)]
        public new Color BackColorItemEven
        {
            get
            {
                return base.BackColorItemEven;
            }
            set
            {
                base.BackColorItemEven = value;
            }
        }

        /// <summary>
        /// Controls the background color of odd items
        /// </summary>
        [Description("Controls the background color of odd items")]
        [Category(CategoryDescriptions.Design)]
        public new Color BackColorItemOdd
        {
            get
            {
                return base.BackColorItemOdd;
            }
            set
            {
                base.BackColorItemOdd = value;
            }
        }

        /// <summary>
        /// Dimensions existing columns appropriately when the size of Alarm table changed
        /// </summary>
        [DefaultValue(false)]
        [Description("Dimensions existing columns appropriately when the size of Alarm table changed")]
        [Category(CategoryDescriptions.Design)]
        public new bool DockColumns
        {
            get
            {
                return base.DockColumns;
            }
            set
            {
                base.DockColumns = value;
            }
        }

        /// <summary>
        /// Controls the foreground color of even items
        /// </summary>
        [Description("Controls the foreground color of even items")]
        [Category(CategoryDescriptions.Design)]
        public new Color ForeColorItemEven
        {
            get
            {
                return base.ForeColorItemEven;
            }
            set
            {
                base.ForeColorItemEven = value;
            }
        }

        /// <summary>
        /// Controls the foreground color of odd items
        /// </summary>
        [Description("Controls the foreground color of odd items")]
        [Category(CategoryDescriptions.Design)]
        public new Color ForeColorItemOdd
        {
            get
            {
                return base.ForeColorItemOdd;
            }
            set
            {
                base.ForeColorItemOdd = value;
            }
        }

        /// <summary>
        /// Locks the TableInfoTable to give alarms more time to appear in the AlarmList
        /// </summary>
        [DefaultValue(true)]
        [Description("Locks the TableInfoTable to give alarms more time to appear in the AlarmList")]
        [Category(CategoryDescriptions.Design)]
        public new bool LockTable
        {
            // The constructor sets the lock, matching the DefaultValue of true declared here, so a
            // fresh designer instance serializes nothing for it.
            get
            {
                return base.LockTable;
            }
            set
            {
                base.LockTable = value;
            }
        }

        /// <summary>
        /// Enables the ability to resize column width in run mode
        /// </summary>
        [DefaultValue(true)]
        [Description("Enables the ability to resize column width in run mode")]
        [Category(CategoryDescriptions.Design)]
        public new bool ReSizable
        {
            get
            {
                return base.ReSizable;
            }
            set
            {
                base.ReSizable = value;
            }
        }

        /// <summary>
        /// Enables the ability to sort the TableInfoTable in run mode
        /// </summary>
        [DefaultValue(true)]
        [Description("Enables the ability to sort the TableInfoTable in run mode")]
        [Category(CategoryDescriptions.Design)]
        public new bool SortEnabled
        {
            get
            {
                return base.SortEnabled;
            }
            set
            {
                base.SortEnabled = value;
            }
        }

        #endregion

        #region ByPass for the columns

        /// <summary>
        /// Gets/Sets the columns
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("System.Windows.Forms.Design.ColumnHeaderCollectionEditor, System.Windows.Forms.Design, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets/Sets the columns")]
        [Category(CategoryDescriptions.Design)]
        public new TableColumnCollection Columns
        {
            get
            {
                // Read-only: the designer fills the existing collection through content
                // serialization instead of replacing it, so the collection keeps its parent and
                // localization hookup.
                return base.Columns;
            }
        }

        #endregion

        #endregion

    }
}
