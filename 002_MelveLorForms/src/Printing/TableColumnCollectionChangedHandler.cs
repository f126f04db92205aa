namespace MelveLor.Forms.Printing
{
    /// <summary>
    /// <para>Handles the event, that invokes a changing of a tablecolumncollection</para>
    /// </summary>
    /// <exclude/>
    public delegate void TableColumnCollectionChangedHandler(object sender, int index);
}
