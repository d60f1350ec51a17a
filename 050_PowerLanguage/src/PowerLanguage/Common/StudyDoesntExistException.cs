/*
 * Exception for a missing study, with a message built from a resource format string and the
 * study's name and type; the protected constructor lets the formatter rebuild it during
 * deserialization.
 */
namespace PowerLanguage.Common
{

  using global::System;
  using global::System.Runtime.Serialization;

  [Serializable]
  public class StudyDoesntExistException : PowerLanguageException
  {
    public StudyDoesntExistException(IStudy _tech)
      : base(String.Format(ResourceStrings.StudyDoesntExistError(),
                         _tech.Name, _tech.Type))
    {
    }

    protected StudyDoesntExistException(SerializationInfo info,
                                        StreamingContext context)
      : base(info, context)
    {
    }
  }
}
