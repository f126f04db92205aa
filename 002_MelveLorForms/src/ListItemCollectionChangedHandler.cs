namespace MelveLor.Forms
{
    /// <summary>
    /// <para>Behandelt die Ereignisse, die während der Veränderung der ListItemCollection auftreten</para>
    /// <para>Handles the event, that occurs when a ListItemCollection is changed</para>
    /// </summary>
    /// <exclude/>
    public delegate void ListItemCollectionChangedHandler(object sender, int index);
}
