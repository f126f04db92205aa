/*
 * Connects the recipe system to project loading: it claims the XML branch whose root element is
 * RecipeSystem and passes the reader to the recipe system manager's Init, returning that result.
 */
using System.Xml;
using MelveLor.Project;
using DAController = MelveLor.Internals.DataAccess.DAC;
using RecipeSystemController = MelveLor.Internals.Recipe.RSC;

namespace MelveLor.Internals.Recipe
{
    class ProjectReader : MelveLor.Internals.Project.IProjectReader
    {
        internal ProjectReader()
        {
        }

        #region IProjectReader Member

        public string RootElementName
        {
            get { return "RecipeSystem"; }
        }

        public bool ReadProjectBranch(XmlTextReader reader)
        {
            RecipeSystemManager recipeSystem = RecipeSystemController.SysConti;
            return recipeSystem.Init(reader);
        }
        #endregion
    }
}
