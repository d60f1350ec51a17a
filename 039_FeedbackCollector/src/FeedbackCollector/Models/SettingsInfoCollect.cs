using FeedbackCollector.EnumTypes;
using System.Collections.Generic;

namespace FeedbackCollector.Models
{
    /// <summary>
    /// A node of the collected tree: a file (Value is its full path), a folder of files (Name is the
    /// folder's path) or the root of one settings group.
    /// </summary>
    public class SettingsInfoCollect
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public TypeData TypeData { get; set; }

        public SettingsInfoCollect ParentInfo { get; set; }

        public List<SettingsInfoCollect> Items { get; private set; }

        public SettingsInfoCollect(SettingsInfoCollect parent, TypeData typeData, string name, object value = null)
        {
            ParentInfo = parent;
            TypeData = typeData;
            Name = name;
            Value = value;
            Items = new List<SettingsInfoCollect>();
            if (parent != null)
                parent.Items.Add(this);
        }

        /// <summary>This node and all nodes below it.</summary>
        public List<SettingsInfoCollect> GetAllList()
        {
            var list = new List<SettingsInfoCollect> { this };
            foreach (var item in Items)
                list.AddRange(item.GetAllList());
            return list;
        }
    }
}
