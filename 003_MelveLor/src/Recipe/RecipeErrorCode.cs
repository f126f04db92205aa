namespace MelveLor.Recipe {
	/// <summary>
	/// Code describing the detailled problem if a data transfer between recipe
	/// and OPC server did not succeed.
	/// </summary>
	public enum RecipeErrorCode {
		/// <summary>
		/// Data transfer succeeded.
		/// </summary>
		Succeeded,
		/// <summary>
		/// A general unknown error occured.
		/// </summary>
		Unknown,
		/// <summary>
		/// A member name stored in the recipe could not be found in the recipe definition.
		/// </summary>
		MemberNotFound,
		/// <summary>
		/// A member name stored in the recipe could not be found in the current recipe structure.
		/// The datatype or the role is different from the definition.
		/// </summary>
		NoMember,
		/// <summary>
		/// The value could not be converted to the destination datatype.
		/// </summary>
		DatatypeConversionError,
	}
}
