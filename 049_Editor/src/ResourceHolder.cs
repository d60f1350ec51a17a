/*
 * When built with a main form, it calls StringReplacer.Initialize; the sub-object creation and
 * disposal it then calls have empty bodies.
 */
using System;

internal class ResourceHolder
  : ResourceHolderBase , IDisposable
{
    public ResourceHolder ()
    {
    }
    public ResourceHolder ( MainForm mainForm )
    {
        StringReplacer.Initialize ();

        CreateSubObjects ( mainForm );
    }
    private void CreateSubObjects ( MainForm mainForm )
    {
    }
    private void DisposeSubObjects ()
    {
    }
    public void Dispose ()
    {
        DisposeSubObjects ();
    }
}
