namespace MelveLor.Recipe {
	/// <summary>
	/// Possible lock states of a recipe.
	/// The <see cref="RecipeLockState">RecipeLockState</see> can be obtained via
	/// <see cref="IRecipeManager.CheckLockState(string)">CheckLockState</see> of the
	/// <see cref="IRecipeManager">IRecipeManager</see> interface
	/// </summary>
	public enum RecipeLockState {
		/// <summary>
		/// The recipe is unlocked and can be edited safely.
		/// </summary>
		Unlocked,
		/// <summary>
		/// The recipe is currently locked by the recipe manager from this client.
		/// </summary>
		LockedByThisClient,
		/// <summary>
		/// The recipe is currently locked by another client.
		/// </summary>
		LockedByOtherClient
	}
}
