/*
 * Base for one settings group. The constructor fixes its TypeSettings and Name. Each subclass
 * supplies Collect, which returns a tree of SettingsInfoCollect nodes, and CollectAndSave, which
 * takes a target path and returns success with an error text.
 */
using FeedbackCollector.EnumTypes;
using FeedbackCollector.Interfaces;
using FeedbackCollector.Models;
using System.Collections.Generic;

namespace FeedbackCollector
{
    /// <summary>One group of settings that the collector gathers and copies into the feedback folder.</summary>
    public abstract class SettingsBase
    {
        public TypeSettings TypeSettings { get; private set; }

        public string Name { get; private set; }

        protected SettingsBase(TypeSettings typeSettings, string name)
        {
            TypeSettings = typeSettings;
            Name = name;
        }

        public abstract SettingsInfoCollect Collect(List<SettingsInfoCollect> userSettings, IProgressProcess progressProcess);

        public abstract bool CollectAndSave(string path, List<SettingsInfoCollect> userSettings, IProgressProcess progressProcess, out string error);
    }
}
