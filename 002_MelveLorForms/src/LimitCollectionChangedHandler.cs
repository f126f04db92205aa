namespace MelveLor.Forms
{
    /// <summary>
    /// <para>Behandelt die Ereignisse, die während der Veränderung der Lmitcollection auftreten</para>
    /// <para>Handles the event, that occurds when a Limitcollection is changed</para>
    /// </summary>
    /// <exclude/>
    public delegate void LimitCollectionChangedHandler(object sender, int index);
}
