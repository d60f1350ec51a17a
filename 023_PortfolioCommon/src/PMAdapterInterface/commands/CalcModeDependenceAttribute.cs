/*
 * Marker read by CommandsCollectionBase on CommandID members; marked commands are enabled only in
 * Mode.Original.
 */
using System;

namespace PMAdapterInterface.commands
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
    internal sealed class CalcModeDependenceAttribute : Attribute { }
}
