namespace PowerLanguage.Common
{

  using global::System;
  using global::System.CodeDom.Compiler;
  using global::System.Collections.Generic;
  using global::System.Diagnostics;
  using global::System.Xml.Serialization;

  [SerializableAttribute()]
  [DebuggerStepThroughAttribute()]
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.microsoft.com/developer/msbuild/2003")]
  public class ProjectPropertyGroupPlatform : IEquatable<ProjectPropertyGroupPlatform>
  {

    private string conditionField;

    private string valueField;

    [XmlAttributeAttribute()]
    public string Condition
    {
      get
      {
        return this.conditionField;
      }
      set
      {
        this.conditionField = value;
      }
    }

    [XmlTextAttribute()]
    public string Value
    {
      get
      {
        return this.valueField;
      }
      set
      {
        this.valueField = value;
      }
    }

    public bool Equals(ProjectPropertyGroupPlatform other)
    {
      if (ReferenceEquals(null, other))
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      return string.Equals(conditionField, other.conditionField) && string.Equals(valueField, other.valueField);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
      {
        return false;
      }

      if (ReferenceEquals(this, obj))
      {
        return true;
      }

      if (obj.GetType() != this.GetType())
      {
        return false;
      }

      return Equals((ProjectPropertyGroupPlatform)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        return ((conditionField != null ? conditionField.GetHashCode() : 0) * 397) ^ (valueField != null ? valueField.GetHashCode() : 0);
      }
    }

    public static bool operator ==(ProjectPropertyGroupPlatform left, ProjectPropertyGroupPlatform right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(ProjectPropertyGroupPlatform left, ProjectPropertyGroupPlatform right)
    {
      return !Equals(left, right);
    }
    public ProjectPropertyGroupPlatform()
    {
    }
  }
}
