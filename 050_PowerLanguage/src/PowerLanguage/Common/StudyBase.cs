/*
 * Serves as the common base for studies, holding the ID, language, source text, references and
 * flags, and tracking edits through a Changed flag and two timestamps. Text edits set Changed and
 * stamp the text time. Assign copies another study's state and, when saving, turns a pending
 * change into a new LastModify and clears the flag. FlushChanges writes the text to disk only when
 * the file is missing, or differs and is older than the last text edit. Equality and hashing use
 * only the ID.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace PowerLanguage.Common
{

  [Serializable]
  public abstract class StudyBase : IEquatable<StudyBase>, IStudy, ISerializable
  {
    private readonly StudyID m_id;
    private String m_text;
    /// <summary>
    /// MinValue makes a never-edited study count as older than any existing file, so FlushChanges
    /// won't overwrite that file.
    /// </summary>
    private DateTime m_text_modify = DateTime.MinValue;
    private DateTime m_last_modify;
    private bool m_changed;
    private bool m_compiled;

    private List<String> m_references = new List<String>();

    public bool Standard { get; set; }
    public bool UseStrategyInfo
    {
      // Detects the strategy-info marker by plain substring search; Text must be non-null here.
      get { return this.Text.Contains("//! @STRATEGY_INFO("); }
    }

    public bool RecoverDrawings { get; set; }
    public bool ProcessMouseEvents { get; set; }

    #region IPLStudy Members
    public string Name
    {
      get { return m_id.Name; }
    }

    public StudyType Type
    {
      get { return m_id.Type; }
    }

    private StudyLanguage m_lang;
    public StudyLanguage Language
    {
      get { return m_lang; }
      private set { m_lang = value; }
    }

    public StudyID ID
    {
      get { return m_id; }
    }

    public bool IsCreatable
    {
      get { return !ID.IsFunction; }
    }

    public string Text
    {
      get { return m_text; }
      // Changed is raised only when the text differs, yet the edit time is stamped on every
      // assignment, even an identical one.
      set
      {
        if (m_text != value)
        {
          Changed = true;
        }
        m_text = value;
        m_text_modify = DateTime.UtcNow;
      }
    }
    
    public String[] References
    {
      get { return m_references.ToArray(); }
      set
      {
        var _new_refs = new List<String>(value);
        if (!ReferenceEquals(_new_refs, m_references))
        {
          Changed = true;
        }
        m_references = _new_refs;
      }
    }
    #endregion
    #region IPLStudy Members
    public void PureAssign(IStudy _tech)
    {
      Assign(_tech, false);
    }

    public void Assign(IStudy _tech)
    {
      Assign(_tech, true);
    }

    /// <summary>
    /// Copies every shared field plus the subclass fields through AssignImpl, and skips the copy
    /// when _tech is this object. The cast for m_text_modify requires _tech to be a StudyBase. With
    /// For_save set, CheckChanges runs even on self-assignment.
    /// </summary>
    private void Assign(IStudy _tech, bool For_save)
    {
      if (!ReferenceEquals(this, _tech))
      {
        this.Language = _tech.Language;
        this.m_text = _tech.Text;
        this.m_references.Clear();
        this.m_references.AddRange(_tech.References);
        this.m_last_modify = _tech.LastModify;
        this.m_changed = _tech.Changed;
        this.m_compiled = _tech.Compiled;
        this.Standard = _tech.Standard;
        this.RecoverDrawings = _tech.RecoverDrawings;
        this.ProcessMouseEvents = _tech.ProcessMouseEvents;
        this.m_text_modify = ((StudyBase)_tech).m_text_modify;
        AssignImpl(_tech);
      }
      if (For_save)
      {
        CheckChanges( );
      }
    }

    /// <summary>
    /// Commits a pending change. For example, a study copied with Changed true gets LastModify set
    /// to the current UTC time and Changed set to false, while an unchanged one keeps its copied
    /// LastModify.
    /// </summary>
    private void CheckChanges()
    {
      if (m_changed)
      {
        m_last_modify = DateTime.UtcNow;
      }

      m_changed = false;
    }

    protected abstract void AssignImpl(IStudy _tech);

    /// <summary>
    /// The file name is recorded before any I/O, so it is listed even if reading or writing fails;
    /// any exception is traced and not rethrown.
    /// </summary>
    public void FlushChanges(StudiesSourcesFiles _params)
    {
      string _fileName = FileName;
      _params.Add(_fileName);
      try
      {
        string _old = Utils.ReadFile(_fileName);
        if (Text != _old || !File.Exists(_fileName))
        {
          DateTime file_modify = File.GetLastWriteTimeUtc(_fileName);
          bool finfo_exists = File.Exists(_fileName);
          // Writes when the file is missing or older than the last text edit. For example, text
          // edited at 10:00 over a file written at 10:05 is left alone, so a newer copy on disk is
          // not overwritten.
          if (!finfo_exists || file_modify < m_text_modify)
          {
            File.WriteAllText(_fileName, Text, Encoding.UTF8);
            if (!finfo_exists)
            {
              // Only a newly created file gets the access rule; rewriting an existing file leaves
              // its rules as they are.
              Utils.SetFileAccssRuleForEveryone(_fileName);
            }
          }
        }
      }
      catch (Exception e)
      {
        Trace.TraceError(e.ToString( ));
      }
    }

    public string FileName
    {
      get { return ID.FileName(Language); }
    }

    public DateTime LastModify
    {
      get { return m_last_modify; }
    }

    public virtual bool Changed
    {
      get { return m_changed; }
      private set { m_changed = value; }
    }

    public virtual bool Compiled
    {
      get { return m_compiled; }
      set { m_compiled = value; }
    }

    public void Change()
    {
      Change(false);
    }

    /// <summary>
    /// Marks the study changed and stamps both times. A properties-only change keeps the compiled
    /// state; any other change clears it, so the study needs compiling again.
    /// </summary>
    public void Change(bool _properties_only)
    {
      Changed = true;
      m_text_modify = m_last_modify = DateTime.UtcNow;
      if (!_properties_only)
      {
        m_compiled = false;
      }
    }

    public string FileNameOnly
    {
      get { return ID.FileNameOnly(Language); }
    }

    public virtual bool BuiltIn
    {
      get { return false; }
    }

    public bool ContainReference(String missingRefFile)
    {
      if (m_references.Count == 0)
      {
        return false;
      }
      return m_references.Contains(missingRefFile);
    }

    #endregion
    /// <summary>
    /// A failed delete is traced and swallowed, so callers get no sign that the file remains.
    /// </summary>
    public void Delete()
    {
      try
      {
        File.Delete(FileName);
      }
      catch (Exception e)
      {
        Trace.TraceError(e.ToString());
      }
    }

    protected StudyBase(StudyID _id, StudyLanguage _lang)
    {
      m_id = _id;
      RecoverDrawings = true;
      ProcessMouseEvents = false;
      Language = _lang;
    }

    /// <summary>
    /// Reads the names written by GetObjectData, and only m_language is optional. When it is
    /// absent, the language is inferred from the ID's file name, or left at its default if that
    /// fails. m_built_in is written but not read here.
    /// </summary>
    protected StudyBase(SerializationInfo info, StreamingContext context)
    {
      m_id = (StudyID)info.GetValue(
                        "m_id",
                        typeof(StudyID));
      m_text = info.GetString("m_text");
      m_text_modify = (DateTime)info.GetValue(
                                  "m_text_modify",
                                  typeof(DateTime));
      m_last_modify = (DateTime)info.GetValue(
                                  "m_last_modify",
                                  typeof(DateTime));
      m_changed = info.GetBoolean("m_changed");
      m_compiled = info.GetBoolean("m_compiled");
      m_references = (List<String>)info.GetValue(
                                      "m_references",
                                      typeof(List<String>));
      Standard = info.GetBoolean("m_standard");
      RecoverDrawings = info.GetBoolean("m_recover_drawings");
      ProcessMouseEvents = info.GetBoolean("m_process_mouse_events");
      try
      {
        Language = (StudyLanguage)info.GetValue("m_language",
                                                typeof(StudyLanguage));
      }
      catch (SystemException)
      {
        StudyLanguage _lang;
        if (m_id.TryGetLanguageFromFileName(out _lang))
        {
          Language = _lang;
        }
      }
    }

    #region Equals and Hash

    /// <summary>
    /// Two studies are equal when their IDs are equal, so text, language and flags play no part.
    /// This overload accepts any StudyBase subclass, while Equals(object) also requires the same
    /// runtime type.
    /// </summary>
    public bool Equals(StudyBase obj)
    {
      if (ReferenceEquals(null, obj))
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }
      return obj.m_id.Equals(m_id);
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
      return Equals((StudyBase)obj);
    }

    public override int GetHashCode()
    {
      return m_id.GetHashCode();
    }

    #endregion Equals and Hash

    public override String ToString()
    {
      return ID.ToString();
    }

    #region ISerializable Members
    public virtual void GetObjectData(SerializationInfo info,
      StreamingContext context)
    {
      info.AddValue("m_id", this.m_id);
      info.AddValue("m_text", this.m_text);
      info.AddValue("m_text_modify", m_text_modify);
      info.AddValue("m_last_modify", this.m_last_modify);
      info.AddValue("m_changed", this.m_changed);
      info.AddValue("m_compiled", this.m_compiled);
      info.AddValue("m_references", this.m_references);
      info.AddValue("m_language", this.Language);
      info.AddValue("m_standard", this.Standard);
      info.AddValue("m_recover_drawings", this.RecoverDrawings);
      info.AddValue("m_process_mouse_events", this.ProcessMouseEvents);
      info.AddValue("m_built_in", BuiltIn);
    }
    #endregion ISerializable Members
    #region ICloneable Members

    public abstract IStudy Clone(StudyID _study);

    #endregion
  }
}
