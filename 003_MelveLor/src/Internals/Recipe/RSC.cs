/*
 * Lazily creates one RecipeSystemManager on the first read of SysConti and returns it afterwards.
 */
namespace MelveLor.Internals.Recipe
{
	internal class RSC
	{
		#region ***   static access   ***
		internal static RecipeSystemManager SysConti
		{
			get
			{
				if (m_rec == null)
					m_rec = new RecipeSystemManager();
				return m_rec;
			}
		}

		private static RecipeSystemManager m_rec = null;
		#endregion        
	}
}
