/*
 * Collects source file paths, such as those StudyBase.FlushChanges records, keeping order and
 * duplicates; Files returns a new array snapshot on each call.
 */
namespace PowerLanguage.Common
{

    using System;
    using System.Collections.Generic;

    public class StudiesSourcesFiles
    {
        private readonly List<string> m_Data = new List<string>();

        public StudiesSourcesFiles()
        {
        }

        public String[] Files
        {
            get { return m_Data.ToArray( ); }
        }

        public void Add(String _f_names)
        {
            m_Data.Add(_f_names);
        }
    }
}
