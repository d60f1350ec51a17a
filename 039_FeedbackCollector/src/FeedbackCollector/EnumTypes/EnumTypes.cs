namespace FeedbackCollector.EnumTypes
{
    /// <summary>What a HelperFiles entry names: one file, or a folder whose files are taken.</summary>
    public enum TypeFiles
    {
        File,
        Path
    }

    /// <summary>The kind of a node of a collected tree.</summary>
    public enum TypeData
    {
        Settings,
        PathFiles,
        File
    }

    /// <summary>The group of settings a SettingsBase collects.</summary>
    public enum TypeSettings
    {
        MCFiles
    }
}

namespace FeedbackCollector
{
    public enum ETypeFeedback
    {
        Bug,
        Feature
    }
}
