using Next_Generation_Driver;

namespace MelveLor.Internals.DataAccess
{
    /// <summary>
    /// Represents an itemgroup that can be used during initializing
    /// </summary>
    public class InitItemGroup : IItemGroup
    {
        /// <summary>
        /// Defaults are inactive, an update rate of 1000, no items and an empty name until set.
        /// </summary>
        private bool m_bActive = false;
        private int m_nUpdateRate = 1000;
        /// <summary>
        /// Items returns null, not an empty array, until it is assigned.
        /// </summary>
        private IInitItem[] m_items = null;
        private string m_strName = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="InitItemGroup"/> class.
        /// </summary>
        public InitItemGroup()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IItemGroup"/> is active.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        public bool Active
        {
            get { return this.m_bActive; }
            set { this.m_bActive = value; }
        }

        /// <summary>
        /// Gets or sets the cyclic time this group forces the driver to update.
        /// </summary>
        /// <value>The cyclic time.</value>
        public int UpdateRate
        {
            get { return this.m_nUpdateRate; }
            set { this.m_nUpdateRate = value; }
        }

        /// <summary>
        /// Gets or sets the items of this group.
        /// </summary>
        /// <value>An array of items.</value>
        public IInitItem[] Items
        {
            get { return m_items; }
            set { this.m_items = value; }
        }

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return this.m_strName; }
            set { this.m_strName = value; }
        }
    }
}
