// The editor's resource holders. No resource file of the part ships: strings are neutral
// placeholders made from their key, images are blank bitmaps, and the hidden-string decoders
// decode nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>Texts of the editor, by key.</summary>
internal static class TechStatistics
{
    /// <summary>
    /// Wraps the key in brackets, for example "[NewFolder]".
    /// </summary>
    private static string Text(string key) { return "[" + key + "]"; }

    /// <summary>
    /// Each key comes from nameof, so renaming a member also changes its text.
    /// </summary>
    public static string EditorCompilingStatus => Text(nameof(EditorCompilingStatus));
    public static string EditorContinueQuestion => Text(nameof(EditorContinueQuestion));
    public static string EditorDeleteTechConfirm => Text(nameof(EditorDeleteTechConfirm));
    public static string EditorDeleteTechMsg => Text(nameof(EditorDeleteTechMsg));
    public static string EditorDeleteTechMsgForDependenties => Text(nameof(EditorDeleteTechMsgForDependenties));
    public static string EditorDeleteTechMsgForOpenTechs => Text(nameof(EditorDeleteTechMsgForOpenTechs));
    public static string EditorErrorCaption => Text(nameof(EditorErrorCaption));
    /// <summary>
    /// The appended slots are for string.Format and need two arguments: formatting with "A" and "B"
    /// gives "[EditorNewStudyInvalidName] A B".
    /// </summary>
    public static string EditorNewStudyInvalidName => Text(nameof(EditorNewStudyInvalidName)) + " {0} {1}";
    /// <summary>
    /// Takes one format argument: "X" gives "[EditorNewStudyName] X".
    /// </summary>
    public static string EditorNewStudyName => Text(nameof(EditorNewStudyName)) + " {0}";
    public static string EditorNewStudyTechExists => Text(nameof(EditorNewStudyTechExists)) + " {0} {1}";
    public static string EditorTechniqueCompiled => Text(nameof(EditorTechniqueCompiled));
    public static string EditorTechniqueOutOfDate => Text(nameof(EditorTechniqueOutOfDate));
    public static string EditorWarningsCaption => Text(nameof(EditorWarningsCaption));
    public static string NewFolder => Text(nameof(NewFolder));
    public static string TreeNodeNone => Text(nameof(TreeNodeNone));
    public static string functions_node_name => Text(nameof(functions_node_name));
    public static string indicators_node_name => Text(nameof(indicators_node_name));
    public static string strrategies_node_name => Text(nameof(strrategies_node_name));
    public static string studies_node_name => Text(nameof(studies_node_name));
    public static string GetAvailableTechsLabel() { return Text(nameof(GetAvailableTechsLabel)); }
    public static string GetCheckedTechsLabel() { return Text(nameof(GetCheckedTechsLabel)); }
    public static string getLineTitle() { return Text(nameof(getLineTitle)); }
    public static string getMessage() { return Text(nameof(getMessage)); }
    public static string getNameStudyTitle() { return Text(nameof(getNameStudyTitle)); }
    /// <summary>
    /// Returns the system's standard application icon.
    /// </summary>
    public static Icon MainIcon => SystemIcons.Application;
    public static string CaptionsName => Text(nameof(CaptionsName));
    public static string CaptionsType => Text(nameof(CaptionsType));
    public static string CaptionsResult => Text(nameof(CaptionsResult));
    public static string CaptionsCompiled => Text(nameof(CaptionsCompiled));
    public static string CaptionsLastModify => Text(nameof(CaptionsLastModify));
    public static string CaptionCompiled => Text(nameof(CaptionCompiled));
    public static string CaptionNotCompiled => Text(nameof(CaptionNotCompiled));
    public static string CaptionImportRestore => Text(nameof(CaptionImportRestore));
    public static string CaptionImportRestoreInfoCaption => Text(nameof(CaptionImportRestoreInfoCaption));
    public static string CaptionImportResults => Text(nameof(CaptionImportResults));
    public static string CaptionImportInProject => Text(nameof(CaptionImportInProject));
    public static string GetNameColumnText() { return Text(nameof(GetNameColumnText)); }
    public static string GetTypeColumnText() { return Text(nameof(GetTypeColumnText)); }
    public static string GetDescriptionColumnText() { return Text(nameof(GetDescriptionColumnText)); }
    public static string GetExistingStudyText() { return Text(nameof(GetExistingStudyText)); }
    public static string GetNewStudyText() { return Text(nameof(GetNewStudyText)); }
}

/// <summary>Images of menus, tool bar and tree (blank: the part's images do not ship).</summary>
internal static class ImageResources
{
    /// <summary>
    /// Each access creates a new bitmap, so no two callers share one and each owns what it gets; 16
    /// px at 144 DPI gives 24 by 24.
    /// </summary>
    private static Bitmap Blank() { return new Bitmap(ImageSizeAdjuster.ScaleX(16), ImageSizeAdjuster.ScaleY(16)); }

    public static Bitmap About => Blank();
    public static Bitmap Compile => Blank();
    public static Bitmap CompileAll => Blank();
    public static Bitmap Copy => Blank();
    public static Bitmap Cut => Blank();
    public static Bitmap Delete => Blank();
    public static Bitmap Dropdown => Blank();
    public static Bitmap Find => Blank();
    public static Bitmap NewStudy => Blank();
    public static Bitmap Open => Blank();
    public static Bitmap Paste => Blank();
    public static Bitmap Print => Blank();
    public static Bitmap Properties => Blank();
    public static Bitmap Redo => Blank();
    public static Bitmap Save => Blank();
    public static Bitmap Undo => Blank();
    public static Bitmap VisualStudio2010 => Blank();
    public static Bitmap VisualStudioExpress => Blank();
    public static Bitmap folder => Blank();
    public static Bitmap study_built_in => Blank();
    public static Bitmap study_compiled => Blank();
    public static Bitmap study_uncompiled => Blank();
    public static Bitmap GetFunctionImage() { return Blank(); }
    public static Bitmap GetIndicatorImage() { return Blank(); }
    public static Bitmap GetStrategyImage() { return Blank(); }
    public static Bitmap getAppChatInfoIcon() { return Blank(); }
    public static Bitmap HelpWindowIcon() { return Blank(); }
}

/// <summary>Scales sizes given for 96 DPI to the screen's DPI.</summary>
internal static class ImageSizeAdjuster
{
    /// <summary>
    /// Read once when the class is first used; later DPI changes are not seen.
    /// </summary>
    private static readonly SizeF s_dpi = ReadDpi();

    private static SizeF ReadDpi()
    {
        try
        {
            // A Graphics for the null window handle gives the screen's DPI; any failure falls back
            // to 96 in both directions.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero)) return new SizeF(g.DpiX, g.DpiY);
        }
        catch (Exception)
        {
            return new SizeF(96f, 96f);
        }
    }

    /// <summary>
    /// True at 96 DPI and below, where scaling leaves sizes as they are.
    /// </summary>
    public static bool IsLowDpi => s_dpi.Width <= 96f;
    /// <summary>
    /// At 120 DPI, 16 becomes 20; Math.Round rounds halves to even, so 10 becomes 12.5 and then 12.
    /// </summary>
    public static int ScaleX(int x) { return (int)Math.Round(x * s_dpi.Width / 96f); }
    public static int ScaleY(int y) { return (int)Math.Round(y * s_dpi.Height / 96f); }
    /// <summary>
    /// Scales by the horizontal DPI only.
    /// </summary>
    public static int int2pixels(int width) { return ScaleX(width); }
    /// <summary>
    /// Replaces the caller's size in place, scaling width and height separately.
    /// </summary>
    public static void Adjust(ref Size size) { size = new Size(ScaleX(size.Width), ScaleY(size.Height)); }
}

internal static class GuiContansts
{
    /// <summary>
    /// The Unicode bullet character, U+2022.
    /// </summary>
    public const string Bullet = "\u2022";
}

/// <summary>Hidden-string decoder of the output window: a neutral placeholder, nothing decoded.</summary>
internal static class Resources
{
    /// <summary>
    /// Returns "s" followed by the number, for example 5 gives "s5".
    /// </summary>
    public static string GetString(int id) { return "s" + id; }
    /// <summary>
    /// Carries two format slots, so callers of string.Format must pass two arguments.
    /// </summary>
    public static string aqa(int id) { return "s" + id + " {0} {1}"; }
}

/// <summary>Hidden-string decoder of the launcher: a neutral placeholder, nothing decoded.</summary>
internal static class ResourceStrings
{
    /// <summary>
    /// Returns "s" followed by the number, like Resources.GetString.
    /// </summary>
    public static string apt(int id) { return "s" + id; }
}

/// <summary>Hidden message texts of the launcher and main form: neutral placeholders.</summary>
internal static class UiText
{
    public static string awb() { return "[awb]"; }
    public static string awd() { return "[awd]"; }
    public static string awj() { return "[awj]"; }
    /// <summary>
    /// One of only two texts here with format slots; this one takes two arguments.
    /// </summary>
    public static string awz() { return "[awz] {0} {1}"; }
    public static string axc() { return "[axc]"; }
    /// <summary>
    /// Takes one format argument.
    /// </summary>
    public static string aya() { return "[aya] {0}"; }
    public static string ayb() { return "[ayb]"; }
    public static string ayc() { return "[ayc]"; }
    public static string ayo() { return "[ayo]"; }
    public static string ayp() { return "[ayp]"; }
}

namespace PowerLanguage.Editor.Properties
{
    /// <summary>
    /// Returns each key in brackets, like TechStatistics.
    /// </summary>
    internal static class Resources
    {
        public static string PowerEditor_Navigator_Name => "[PowerEditor_Navigator_Name]";
        public static string NavigatorSerializationError => "[NavigatorSerializationError]";
    }
}

/// <summary>
/// These three carry no message of their own, so their Message is the default text.
/// </summary>
internal class InvalidStudyNameException : ApplicationException { }
internal class StudyAlreadyExistsException : ApplicationException { }
internal class UnknownStudyTypeException : ApplicationException { }
/// <summary>
/// The only exception here whose message is supplied by its thrower.
/// </summary>
internal class IncompatibleVersionException : ApplicationException
{
    public IncompatibleVersionException(string message) : base(message) { }
}
