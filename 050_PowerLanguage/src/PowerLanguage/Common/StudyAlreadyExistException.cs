/*
 * Exception for a study that already exists, with a message built from a resource format string
 * and the study's name and type; the protected constructor supports deserialization.
 */
namespace PowerLanguage.Common
{

  using System;
  using System.Runtime.Serialization;

  [Serializable]
  public class StudyAlreadyExistException : PowerLanguageException
  {
    public StudyAlreadyExistException(IStudy _tech)
      : base(String.Format(ResourceStrings.StudyAlreadyExistError(),
                           _tech.Name, _tech.Type))
    {
    }

    protected StudyAlreadyExistException(SerializationInfo info,
                                         StreamingContext context)
      : base(info, context)
    {
    }
  }
}
