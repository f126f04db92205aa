/*
 * Strongly typed list of builders over CollectionBase; each member forwards to the untyped inner
 * list.
 */
namespace MelveLor.Forms.Internals
{
	using System;

	internal class BuilderBaseCollection : System.Collections.CollectionBase
	{
		public BuilderBase this[int index]
		{
			get
			{
				return ((BuilderBase)(this.List[index]));
			}
			// An index equal to Count appends, so with three items index 3 adds a fourth; an index
			// beyond Count is ignored.
			set
			{
				if ((index < this.List.Count))
				{
					this.List[index] = value;
				}
				else if ((index == this.List.Count))
				{
					this.List.Add(value);
				}
			}
		}
		public int Add(BuilderBase value)
		{
			return this.List.Add(value);
		}
		public void Insert(int index, BuilderBase value)
		{
			this.List.Insert(index, value);
		}
		public int IndexOf(BuilderBase value)
		{
			return this.List.IndexOf(value);
		}
		public bool Contains(BuilderBase value)
		{
			return this.List.Contains(value);
		}
		public void Remove(BuilderBase value)
		{
			this.List.Remove(value);
		}
		public void CopyTo(BuilderBase[] array, int index)
		{
			this.List.CopyTo(array, index);
		}
	}
}
