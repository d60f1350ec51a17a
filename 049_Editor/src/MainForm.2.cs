using System;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

using PowerLanguage.Common;
using PowerLanguage.Editor;

using ProductPathInfo = ProductPathInfo.ProductPathInfo;

internal sealed partial class MainForm : Form, IMainView, IStudyListener, ICommandHost
{
    private void akm(AssemblyCompileResults results)
    {
        try
        {
            if (results.Success)
            {
                akn(UiText.awd());
                ake.Clear();
            }
            else
            {
                akn(UiText.awb());
                ake.Activate();
                ake.ShowErrors(results.Errors);
            }
            akz();
        }
        catch (Exception exception)
        {
            Trace.TraceError(exception.ToString());
        }
    }

    private void akm(IStudy[] studies, EStudyChangeAttributes attributes)
    {
        if (EStudyChangeAttributes.Data1 == attributes || EStudyChangeAttributes.Data2 == attributes)
        {
            try
            {
                StudyWatcher watcher;
                foreach (IStudy study in studies)
                {
                    watcher = au0.ari.aru.arv(study);
                    if (watcher != null)
                    {
                        watcher.iw(study);
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.TraceError(exception.ToString());
            }
        }
    }
}
