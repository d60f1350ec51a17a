/*
 * Maps each supported study language to one shared factory, built once in the static constructor.
 * Get throws KeyNotFoundException for a language without a factory, and FlushTemplates asks every
 * registered factory to write its template files.
 */
using System.Collections.Generic;


namespace PowerLanguage.Common
{
  public static class StudyFactory
  {
    private static readonly Dictionary<StudyLanguage, StudyFactoryBase>
        s_factories;

    static StudyFactory()
    {
      s_factories = new Dictionary<StudyLanguage, StudyFactoryBase>();
      s_factories[StudyLanguage.CS] = new CSharpStudyFactory();
      s_factories[StudyLanguage.VB] = new VisualBasicStudyFactory();
      s_factories[StudyLanguage.PY] = new PythonStudyFactory();
    }

    public static StudyFactoryBase Get(StudyLanguage _lang)
    {
      return s_factories[_lang];
    }

    public static void FlushTemplates()
    {
      foreach (StudyFactoryBase _fact in s_factories.Values)
      {
        _fact.FlushTemplates();
      }
    }
  }
}
