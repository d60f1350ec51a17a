/// <summary>
/// Takes a path and reference names and returns them as a set, so duplicate entries collapse.
/// </summary>
internal interface IReferenceCollector {
    System.Collections.Generic.HashSet<string> CollectReferences(string _path, string[] _references);
}
