/*
 * Keeps named instances in a table keyed by name; Add throws on a duplicate or null name, as
 * Hashtable.Add does, while Remove tolerates a missing name.
 */
namespace MelveLor.Forms.Internals
{
	using System.Collections;
	using System.ComponentModel.Design;

	internal class InstanceResolutionService
	{
		private Hashtable _instances;

		public InstanceResolutionService()
		{
			_instances = new Hashtable();
		}

		public void Add(object instance, string name)
		{
			_instances.Add(name, instance);
		}

		private object Lookup(string name)
		{
			return _instances[name];
		}

		private void Remove(string name)
		{
			if(_instances.ContainsKey(name))
			{
				_instances.Remove(name);
			}
		}
	}
}
