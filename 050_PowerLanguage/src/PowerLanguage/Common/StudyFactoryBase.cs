/*
 * Creates new studies from per-language source templates. Each template is read from a file under
 * the common application data folder, and is written there from the built-in text when that file
 * is missing. Placeholders for the class name, base type and function return type are then
 * replaced in it. Create handles indicators and strategies, the CreateF overloads build simple or
 * series functions, and FlushTemplates runs these paths to seed the template files.
 */
namespace PowerLanguage.Common
{
  using global::System;
  using global::System.Diagnostics;
  using global::System.IO;
  using global::System.Reflection;

  public abstract class StudyFactoryBase
  {

    protected const string c_templ_class_name_placeholder = "__CLASS_NAME__";
    protected const string c_templ_base_type_placeholder = "__BASE_TYPE_NAME__";
    protected const string c_templ_func_ret_type_placeholder = "__FUNC_TYPE__";

    private readonly StudyLanguage m_Lang;
    protected abstract string TemplateFunctionText { get; }
    protected abstract string TemplateIndicatorText { get; }
    protected abstract string TemplateStrategyText { get; }

    protected StudyFactoryBase(StudyLanguage mLang)
    {
      m_Lang = mLang;
    }

    private void FlushTmplate(string _name, StudyType _type)
    {
      Create(new StudyID(_name, _type));
    }

    /// <summary>
    /// Looks for a file named from the study type and language. A non-empty file wins, an empty one
    /// falls back to the default, and a missing one is created from the default with its
    /// placeholders intact. Any exception is swallowed, so the default text is returned even when
    /// the folder can't be read or written.
    /// </summary>
    private String ReadTemplateFromFile(StudyType _type, string _default,
      String __class_name_holder)
    {
      FileInfo finfo = new FileInfo(
        String.Format(@"{0}\{1}Template.{2}", Utils.CommonAppDataPath, _type,
          m_Lang));
      try
      {
        if (finfo.Exists)
        {
          StreamReader sr = new StreamReader(finfo.OpenRead( ));
          using (sr)
          {
            string _template = sr.ReadToEnd();
            if (!String.IsNullOrEmpty(_template))
            {
              return _template.Replace(c_templ_class_name_placeholder,
                  __class_name_holder);
            }
          }
        }
        else
        {
          File.WriteAllText(finfo.FullName, _default);
        }
      }
      catch (Exception)
      {
      }
      return _default.Replace(c_templ_class_name_placeholder,
          __class_name_holder);
    }

    /// <summary>
    /// Functions are not handled here and reach the ArgumentException in the default branch; they
    /// are built through CreateF.
    /// </summary>
    public IStudy Create(StudyID _id)
    {
      switch (_id.Type)
      {
        case StudyType.Indicator:
          IndicatorStudy _ci = new IndicatorStudy(_id, m_Lang);
          _ci.Text = ReadTemplateFromFile(_id.Type, TemplateIndicatorText,
              _id.Name);
          return _ci;
        case StudyType.Strategy:
          SignalStudy _cs = new SignalStudy(_id, m_Lang);
          _cs.Text = ReadTemplateFromFile(_id.Type, TemplateStrategyText,
              _id.Name);
          return _cs;

        default:
          throw new ArgumentException("Unknown study type: " + _id.Type);
      }
    }
    /// <summary>
    /// The class name is replaced inside ReadTemplateFromFile, then the return type, then the base
    /// type.
    /// </summary>
    private String CreateFuncImpl(StudyType __study_type,
      String templ, String __class_name, String __base_type,
      String __func_ret_type)
    {
      var _cc = ReadTemplateFromFile(__study_type, templ, __class_name);
      _cc = _cc.Replace(c_templ_func_ret_type_placeholder, __func_ret_type);
      return _cc.Replace(c_templ_base_type_placeholder, __base_type);
    }

    /// <summary>
    /// lang only shapes the return type name: for PY, typeof(double) yields "Double" instead of
    /// "System.Double". The Function itself always takes this factory's language.
    /// </summary>
    public IStudy CreateF(StudyLanguage lang, StudyID _id, bool _is_simple, 
      Type _base_type)
    {
      if (_is_simple)
      {
        Function _cc = new Function(_id, m_Lang, true, _base_type)
        {
          Text = CreateFuncImpl(StudyType.Function,
          TemplateFunctionText, _id.Name, "FunctionSimple", lang == StudyLanguage.PY ? _base_type.ToString().Replace("System.", string.Empty) : _base_type.ToString())
        };
        return _cc;
      }
      var _fs = new Function(_id, m_Lang, false, _base_type)
      {
        Text = CreateFuncImpl(StudyType.Function,
         TemplateFunctionText, _id.Name,
         "FunctionSeries", lang == StudyLanguage.PY ?  _base_type.ToString().Replace("System.", string.Empty) : _base_type.ToString())
      };
      return _fs;
    }

    public IStudy CreateF(StudyID _id, bool _is_simple, Type _base_type)
    {
      return CreateF(m_Lang, _id, _is_simple, _base_type);
    }

    public IStudy CreateF(StudyLanguage lang , string _name, bool _is_simple,
      Type _base_type)
    {
      return CreateF(lang, new StudyID(_name, StudyType.Function), _is_simple,
          _base_type);
    }

    /// <summary>
    /// The created studies are discarded; these calls matter only because ReadTemplateFromFile
    /// writes any missing template file for indicators, strategies and functions.
    /// </summary>
    public void FlushTemplates()
    {
      FlushTmplate("__name__", StudyType.Indicator);
      FlushTmplate("__name__", StudyType.Strategy);
      CreateF(StudyLanguage.CS, "__name__", true, typeof(double));
    }
  }
}
