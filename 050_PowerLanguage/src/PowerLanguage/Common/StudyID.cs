/*
 * Identifies a study by name and type, comparing names case-insensitively through a cached
 * upper-case form. It maps an identity to its source file path of the form Name.Type.Language
 * under the study sources folder, and back again. The constructor validates the name and throws
 * StudyWrongNameException, while TryParseFromFile turns that and enum parse failures into a false
 * result. Derived strings are cached lazily in private fields.
 */
using System;
using IStudy = PowerLanguage.Common.IStudy;
using PowerLanguage.Common;
using System.IO;

namespace PowerLanguage.Common {
	[Serializable]
	public struct StudyID : IEquatable<StudyID>
	{
		/// <summary>
		/// Cached upper-case name used by equality and hashing; it stays null for a null or empty
		/// name.
		/// </summary>
		private string m_upper_name;
		private string m_BaseClassTypeName_cache;
		private string m_FullName_cache;
		#region Name
		private string m_name;
		/// <summary>
		/// Chaining to this() assigns every struct field before the property setters run, which the
		/// compiler requires in a struct constructor.
		/// </summary>
		public StudyID(string _name, StudyType _type) : this()
		{
			if (!Utils.ValidateTechName(_name)) {
				throw new StudyWrongNameException();
			}
			Name = _name;
			Type = _type;
		}
		/// <summary>
		/// ToUpper uses the current culture. An empty name gives null, so two IDs with empty or
		/// null names and the same type compare equal.
		/// </summary>
		private string GetUpper()
		{
			if (m_upper_name == null) {
				m_upper_name = string.IsNullOrEmpty(Name) ? null : Name.ToUpper();
			}
			return m_upper_name;
		}
		public string Name
		{
			get { return m_name; }
		    private set
		    {
		        m_name = value;
		    }
		}
		#endregion
		#region Type
		private StudyType m_type;
		public StudyType Type {
			get { return m_type; }
			private set {
				m_type = value;
			}
		}
		/// <summary>
		/// Only the two codes 1 and 7 map to a type; any other code, including one for functions,
		/// throws NotSupportedException.
		/// </summary>
		public static StudyType FromGNType(int _gn_type)
		{
			switch (_gn_type) {
				case 1: return StudyType.Indicator;
				case 7: return StudyType.Strategy;
				default: throw new NotSupportedException("Unknown study type = " + _gn_type);
			}
		}
		public static string GetBaseClassTypeName(StudyType _type)
		{
			return GetBaseClassTypeName(_type, false, string.Empty);
		}
		/// <summary>
		/// For a function the generic argument comes from _ret_type. For example, _series true with
		/// "double" gives the root name plus ".FunctionSeries&lt;double&gt;", and _series false
		/// gives ".FunctionSingle&lt;double&gt;".
		/// </summary>
		public static string GetBaseClassTypeName(StudyType _type, bool _series, string _ret_type)
		{
			switch (_type) {
				case StudyType.Indicator:
					return Utils.PureRootNamespaceName(_type) + ".IndicatorObject";
				case StudyType.Strategy:
					return Utils.PureRootNamespaceName(_type) + ".SignalObject";
				case StudyType.Function:
					return Utils.PureRootNamespaceName(_type) + string.Format(_series ? ".FunctionSeries<{0}>" : ".FunctionSingle<{0}>", _ret_type);
				default:
					throw new NotSupportedException("Unknown study type = " + _type);
			}
		}
		public string BaseClassTypeName
		{
			get {
				// The check uses IsNullOrEmpty, so an empty computed value is recomputed on every
				// read.
				if (string.IsNullOrEmpty(m_BaseClassTypeName_cache)) {
					m_BaseClassTypeName_cache = GetBaseClassTypeName(Type);
				}
				return m_BaseClassTypeName_cache;
			}
		}
		public string FullName
		{
			get {
				if (string.IsNullOrEmpty(m_FullName_cache)) {
					// The root namespace and Name are joined with no separator added here.
					m_FullName_cache = Utils.GetRootNamespace(Type) + Name;
				}
				return m_FullName_cache;
			}
		}
		#endregion
		#region Equals
		public bool Equals(StudyID obj)
		{
			// object.Equals handles null upper names, so "Avg"/Function equals "AVG"/Function, but
			// not "Avg"/Indicator.
			return object.Equals(obj.GetUpper(), GetUpper()) && object.Equals(obj.Type, Type);
		}
		public override string ToString()
		{
			// The verbatim string keeps the backslash literal, so "Avg" as an indicator prints
			// \Avg:Type='Indicator'.
			return string.Format(@"\{0}:Type='{1}'", Name, Type);
		}
		public override bool Equals(object obj)
		{
			// Only a boxed StudyID of exactly this type can be equal.
			if (obj == null || obj.GetType() != typeof(StudyID))
				return false;
			else
				return Equals((StudyID)obj);
		}
		public override int GetHashCode()
		{
			// Built from the same upper name and type as Equals, so equal IDs hash alike; * binds
			// before ^, giving (nameHash*397)^typeHash, with 0 for a null name.
			return (GetUpper() != null ? GetUpper().GetHashCode() : 0) * 397 ^ Type.GetHashCode();
		}
		public static bool operator ==(StudyID left, StudyID right)
		{
			return left.Equals(right);
		}
		public static bool operator !=(StudyID left, StudyID right)
		{
			return !left.Equals(right);
		}
		#endregion
		public string FileName(StudyLanguage _lang)
		{
			return Utils.TechSrcFilesDataPath + Path.DirectorySeparatorChar + FileNameOnly(_lang);
		}
		public string FileNameOnly(StudyLanguage _lang)
		{
			// Enum names are used, not values, so "Avg", Function and CS give "Avg.Function.CS".
			return Name + '.' + Type + '.' + _lang;
		}
		/// <summary>
		/// Languages are tried in enum value order (CS, VB, PY, PowerLanguage, Unknown), and the
		/// first existing file wins; with none found the result is CS and false.
		/// </summary>
		public bool TryGetLanguageFromFileName(out StudyLanguage _lang)
		{
			foreach (StudyLanguage lang in Enum.GetValues(typeof (StudyLanguage))) {
				if (new FileInfo(FileName(lang)).Exists) {
					_lang = lang;
					return true;
				}
			}
			_lang = StudyLanguage.CS;
			return false;
		}
		public bool IsFunction
		{
			get {
				return StudyType.Function == Type;
			}
		}
		public static bool TryParseFromFile(string file_name, out StudyID id, out StudyLanguage lang)
		{
			id = new StudyID();
			lang = StudyLanguage.CS;
			FileInfo fi = new FileInfo(file_name);
			String[] parts = fi.Name.Split('.');
			// A name with dots or an extra extension has more than three parts and is rejected.
			if (3 != parts.Length) {
				return false;
			}
			bool file_name_format_is_valid;
			try {
				// Both enum parses ignore case, so "avg.indicator.cs" parses as well.
				id = new StudyID(parts[0], (StudyType)Enum.Parse(typeof(StudyType), parts[1], true));
				lang = (StudyLanguage)Enum.Parse(typeof(StudyLanguage), parts[2], true);
				// Rebuilding the expected path and comparing it with the full path, ignoring case,
				// accepts only files that sit directly in the sources folder.
				file_name_format_is_valid = (0 == String.Compare(id.FileName(lang), fi.FullName, StringComparison.OrdinalIgnoreCase));
			}
			catch (ArgumentException) {
				return false;
			}
			catch (PowerLanguageException) {
				return false;
			}
			return file_name_format_is_valid;
		}
	}
}
