/*
 * Extends ServerProxy with a set of built-in studies loaded once in the constructor and keyed by
 * ID. Lookups, existence checks and the study list ask the base first and then fall back to that
 * set. Delete and Change filter built-in studies out before delegating.
 */
namespace PowerLanguage.Server
{
using System.Linq;
using System.Collections.Generic;
using Common;

/// <summary>Proxy class for Editor studies</summary>
public class ServerProxyEditor : ServerProxy
{
    /// <summary>Active studies</summary>
    private readonly Dictionary<StudyID, IStudy> m_active_studies;

    /// <summary>Constructor</summary>
    public ServerProxyEditor()
        : base(true, true, false)
    {
        var studies     = BuiltInStudies.GetBuiltInStudies();
        // ToDictionary throws if two built-in studies share an ID.
        m_active_studies = studies.ToDictionary(_e => _e.ID);
    }

    private bool IsActive(StudyID _id)
    {
        return m_active_studies.ContainsKey(_id);
    }

    /// <summary>
    /// Only IDs absent from the built-in set are passed on, whereas Change filters on each study's
    /// BuiltIn flag instead.
    /// </summary>
    public override void Delete(params StudyID[] _study)
    {
        base.Delete(_study.Where(_o => !IsActive(_o)).ToArray());
    }

    public override void Change(IStudy _tech, bool _properties_only)
    {
        if (_tech.BuiltIn) { return; }

        base.Change(_tech, _properties_only);
    }

    public override void Change(params IStudy[] _tech)
    {
        base.Change(_tech.Where(_o => !_o.BuiltIn).ToArray());
    }

    public override bool Exist(StudyID _id)
    {
        if (base.Exist(_id)) { return true; }

        return m_active_studies.ContainsKey(_id);
    }

    public override bool TryGet(StudyID _id, out IStudy _tech)
    {
        // The base is asked first, so a base study with the same ID as a built-in one takes
        // precedence.
        if (base.TryGet(_id, out _tech)) { return true; }

        return m_active_studies.TryGetValue(_id, out _tech);
    }

    public override IStudy Technique(StudyID _id)
    {
        IStudy study;
        try
        {
            return base.Technique(_id);
        }
        catch
        {
            // Any exception from the base leads to a lookup through TryGet, and if that finds
            // nothing the original exception is rethrown.
            if (TryGet(_id, out study))
            {
                return study;
            }

            throw;
        }
    }

    public override IStudy[] Studies
    {
        get
        {
            // Base studies come first, and an ID present in both sources appears twice.
            var studies = base.Studies.ToList();
            studies.AddRange(m_active_studies.Values);
            return studies.ToArray();
        }
    }
}
}
