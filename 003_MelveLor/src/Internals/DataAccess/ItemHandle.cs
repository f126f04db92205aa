/*
 * Plain mutable handle that holds an item number, a member number and an array index, and checks
 * none of them.
 */
using Next_Generation_Driver;

namespace MelveLor.Internals.DataAccess
{
    /// <summary>
    /// Handle addressing an item, its member and its array index
    /// </summary>
    internal class ItemHandle : IItemHandle
    {
        /// <summary>
        /// ArrayIndex starts at -1, while Item and Member start at 0.
        /// </summary>
        private int m_index = -1;
        private int m_item = 0;
        private int m_member = 0;

        public ItemHandle()
        {
        }

        public int ArrayIndex
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public int Item
        {
            get { return m_item; }
            set { m_item = value; }
        }

        public int Member
        {
            get { return m_member; }
            set { m_member = value; }
        }
    }
}
