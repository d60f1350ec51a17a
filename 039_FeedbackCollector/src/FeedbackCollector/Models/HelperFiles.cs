using FeedbackCollector.EnumTypes;

namespace FeedbackCollector.Models
{
    /// <summary>A file or a folder to collect; a folder's files may be limited to some extensions.</summary>
    public class HelperFiles
    {
        public TypeFiles TypeFiles { get; private set; }

        public string Path { get; private set; }

        public string[] Extensions { get; private set; }

        public HelperFiles(TypeFiles typeFiles, string path, string[] extensions = null)
        {
            TypeFiles = typeFiles;
            Path = path;
            Extensions = extensions;
        }
    }
}
