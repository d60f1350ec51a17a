/*
 * Handles server notifications in the main form. Compile results update the status bar and the
 * error list, and changed studies are reloaded into their editors.
 */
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
            // Success clears the error list, and failure activates it and shows the errors. Either
            // way ResetIndicators runs, and exceptions are only logged.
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
            // Only studies for which OpenTechStudy returns an editor are reloaded. Because the
            // catch is outside the loop, one failure skips the remaining studies in the array.
            try
            {
                AbcEditor editor;
                foreach (IStudy study in studies)
                {
                    editor = editors.OpenTechStudy(study);
                    if (editor != null)
                    {
                        editor.ReloadStudy(study);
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
