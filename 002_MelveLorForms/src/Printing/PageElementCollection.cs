using System.Collections;

namespace MelveLor.Forms.Printing
{
    /// <summary>
    /// Typed list of page elements built on CollectionBase. Remove never takes away the last
    /// element, so a filled collection keeps at least one.
    /// </summary>
    public class PageElementCollection : CollectionBase
    {
        public void Add(IPageElement pageElement)
        {
            this.List.Add(pageElement);
        }

        /// <summary>
        /// Adds the elements one by one through Add, in array order.
        /// </summary>
        public void AddRange(IPageElement[] pageElements)
        {
            foreach (IPageElement pageElement in pageElements)
            {
                this.Add(pageElement);
            }
        }

        public void Remove(IPageElement pageElement)
        {
            //Ein PageElement muss immer in der Collection bleiben
            if (this.List.Count > 1)
            {
                this.List.Remove(pageElement);
            }
        }

        public virtual IPageElement this[int index]
        {
            get { return (IPageElement)this.List[index]; }
            set { this.List[index] = value; }
        }

    }
}
