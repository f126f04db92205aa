/*
 * Tests the recipe "Machine" on the shared runtime thread. It reads an item's value into the
 * recipe and saves it to a file, then sets the item to 0, loads the file back and sets the recipe
 * to the item and the driver. Every runtime call goes through the fixture's Run, and each
 * asynchronous step is awaited through the result its Done handler stores. A second test checks
 * that a recipe list sorts only by a column it holds.
 */
using MelveLor.DataAccess;
using MelveLor.Forms.Recipe;
using MelveLor.Recipe;
using MelveLor.Services;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>The recipe "Machine" (PLC.Setpoint) as the recipe controls use it.</summary>
	[Collection("Runtime")]
	public class RecipeJobTests
	{
		private readonly RuntimeFixture F;

		public RecipeJobTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		[Fact]
		public void RecipeSavesTheItemsToAFileAndLoadsThemBack()
		{
			// The Done handlers store each result here, and null means no answer yet, so a step
			// that is repeated must reset its field first, as the second Get does.
			object got = null, saved = null, loaded = null, set = null;
			RecipeClass recipe = null;
			AnalogItem setpoint = null;
			F.Run(() =>
			{
				setpoint = new AnalogItem { Name = "PLC.Setpoint" };
				setpoint.Attach();
				setpoint.Value = 12;
				recipe = new RecipeClass("Machine");
				recipe.GetDone += (s, e) => got = e.Result;
				recipe.SaveDone += (s, e) => saved = e.Result;
				recipe.LoadDone += (s, e) => loaded = e.Result;
				recipe.SetDone += (s, e) => set = e.Result;
			});

			// items -> recipe -> file
			Assert.True(F.Run(() => recipe.Get()));
			Assert.True(F.WaitFor(() => got != null));
			Assert.Equal(GetRecipeResults.Succeeded, got);
			Assert.True(F.Run(() => recipe.Save("Batch1", "first batch", true)));
			Assert.True(F.WaitFor(() => saved != null));
			Assert.Equal(SaveRecipeResults.Succeeded, saved);
			Assert.True(F.Run(() => recipe.IsExistingRecipeFile("Batch1")));
			// Both calls must return true, so the name is found with or without the ".Rrcp"
			// extension.
			Assert.True(F.Run(() => recipe.IsExistingRecipeFile("Batch1.Rrcp")));

			// the recipe forgets the 12: it takes the 0 the item holds now
			F.Run(() => { setpoint.Value = 0; got = null; recipe.Get(); });
			// Waiting here makes the recipe hold 0 before Load, so the later 12 can only come from
			// the file.
			Assert.True(F.WaitFor(() => got != null));

			// file -> recipe -> items, and on to the driver
			Assert.True(F.Run(() => recipe.Load("Batch1")));
			Assert.True(F.WaitFor(() => loaded != null));
			Assert.Equal(LoadRecipeResults.Succeeded, loaded);
			Assert.True(F.Run(() => recipe.Set()));
			Assert.True(F.WaitFor(() => set != null));
			Assert.Equal(SetRecipeResults.Succeeded, set);
			Assert.Equal(12, F.Run(() => setpoint.Value));
			// The driver's value is read through VWGet and compared as a short.
			Assert.Equal((short)12, F.Run(() => AppService.VWGet("PLC.Setpoint", true)));
			F.Run(recipe.Dispose);
		}

		[Fact]
		public void RecipeListSortsOnlyByAColumnItShows()
		{
			Assert.Equal(new[] { true, false, false }, F.Run(() =>
			{
				using (var list = new RecipeList { ClassName = "Machine" })
				{
					list.Columns.Add(new RecipeListColumn(RecipeListProperties.FileName));
					// Only "FileName" was added as a column, so sorting by the description or by
					// an empty name returns false.
					return new[] { list.Sort("FileName", true), list.Sort("FileDescription", true), list.Sort("", true) };
				}
			}));
		}
	}
}
