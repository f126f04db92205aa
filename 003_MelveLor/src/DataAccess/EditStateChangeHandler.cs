namespace MelveLor.DataAccess
{
	
	/// <summary>
	/// Handles the EditStateChange-Event of an IOField.
	/// </summary>
    /// <param name="sender">The object that raised the event, a
	///             <see cref="MelveLor.DataAccess.BoungedIOField"/>.
    /// </param>
    /// <param name="e">An <see cref="MelveLor.DataAccess.EditStateChangeEventArgs"/> containing data related to this event.
    /// </param>
    /// <example>
    /// <para>Example of an event handler, with State-setting !</para>
    /// <code>
    ///        private void MyEditStateChangeFunction(object sender,
    ///               MelveLor.DataAccess.EditStateChangeEventArgs e)
    ///        {
    ///            switch(e.EditState)
    ///            {
    ///                case EditStates.Unchanged:   
    ///                    break;
    ///                case EditStates.Editing :
    ///                    break;
    ///                case EditStates.Changed :   
    ///                    break;
    ///            }
    ///        }
    /// </code>
    /// </example>
	public delegate void EditStateChangeHandler( object sender, EditStateChangeEventArgs e);
}
