/*
 * Keeps ten read-only strings that describe a study: its class name, code, descriptions, author,
 * version, two file names, usings and an identifier.
 */
using System.CodeDom.Compiler;

internal sealed partial class StudyTemplate
{
    readonly string m_className;
    readonly string m_code;
    readonly string m_projectDescription;
    readonly string m_usings;
    readonly string m_description;
    readonly string m_guid;
    readonly string m_author;
    readonly string m_version;
    private readonly string m_filterFile;
    private readonly string m_ftfile;

    /// <summary>
    /// The arguments are not in the same order as the fields: code comes second. Usings and guid
    /// are optional and default to empty strings.
    /// </summary>
    public StudyTemplate(string _className, string _code, string _projectDescription, string _description, string _author, string _version, string _filterFile, string _ftfile, string _usings = "", string _guid = "")
    {
        m_className = _className;
        m_description = _description;
        m_usings = _usings;
        m_projectDescription = _projectDescription;
        m_author = _author;
        m_version = _version;
        m_guid = _guid;
        m_code = _code;
        m_filterFile = _filterFile;
        m_ftfile = _ftfile;
    }
}
