using System.Collections.Generic;
using PowerLanguage.Common;

internal sealed partial class StudyTemplate
{
    /// <summary>
    /// Keeps the studies' solution files (SL.2010.sln, SL.2010.Expr.sln) in step with the studies. The
    /// solution templates (ResourceStrings.SdkMSBuildVersion*) came without their texts, so there is
    /// nothing to write and this does nothing.
    /// </summary>
    public void SyncSlnFiles(ICollection<IStudy> _studies)
    {
    }
}
