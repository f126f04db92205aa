using System;
namespace MelveLor.DataAccess
{
	/// <summary>
	/// 
	/// </summary>
	/// <param name="sender">The object that raised the event, usually a
	///              <see cref="MelveLor.DataAccess.IOChannel"/>.
    /// </param>
    /// <param name="e">An <see cref="System.EventArgs"/> containing no data! 
    /// </param>
    public delegate void UnitClassChangeHandler(object sender, EventArgs e);
}
