using System;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

using PowerLanguage.Common;
using PowerLanguage.Editor;

using ProductPathInfo = ProductPathInfo.ProductPathInfo;

internal sealed partial class MainForm
{
    private void ShowOutput(AssemblyCompileResults results)
    {
        try
        {
            if (results.Success)
            {
                Status(UiText.awd());
                errorListWindow.Clear();
            }
            else
            {
                Status(UiText.awb());
                errorListWindow.Activate();
                errorListWindow.ShowErrors(results.Errors);
            }
            ResetIndicators();
        }
        catch (Exception exception)
        {
            Trace.TraceError(exception.ToString());
        }
    }

    private void StudyChanged(IStudy[] studies, EStudyChangeAttributes attributes)
    {
        // The server reports a changed study (its text or properties) as Changed.
        if (EStudyChangeAttributes.Changed == attributes)
        {
            try
            {
                AbcEditor watcher;
                foreach (IStudy study in studies)
                {
                    watcher = editors.OpenTechStudy(study);
                    if (watcher != null)
                    {
                        watcher.ReloadStudy(study);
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
