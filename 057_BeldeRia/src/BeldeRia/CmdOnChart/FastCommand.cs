/*
 * Defines a suggestion entry for the command popup that holds a command name and an optional
 * description. Instances compare equal by name. ToString returns the name, which the popup uses
 * when an entry is selected. IsMouseOver raises change notifications for binding and starts as
 * true.
 */
using System;
using BrineLia;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace BeldeRia.CmdOnChart {

  [DataContract]
  public class FastCommand : Notify, IEquatable<FastCommand>{
    /// <summary>
    /// Only the name is marked for data-contract serialization; Description and IsMouseOver are
    /// not.
    /// </summary>
    [DataMember]
    public string CommandName { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// The two parts are joined by a space, so an empty description leaves a trailing space, for
    /// example ".bsi ".
    /// </summary>
    public string ViewName {
      get {
        return string.Format("{0} {1}", CommandName, Description);
      }
    }

    #region [ bool IsMouseOver ]
    bool _isMouseOver;
    public bool IsMouseOver {
      get {
        return _isMouseOver;
      }
      set {
        _isMouseOver = value;
        OnPropertyChanged(() => IsMouseOver);
      }
    }
    #endregion

    public FastCommand() {
      IsMouseOver = true;
    }

    public FastCommand(string cmd, string description = "") {
      CommandName = cmd;
      Description = description;
      IsMouseOver = true;
    }

    /// <summary>
    /// Compares names with ordinal, case-sensitive equality, and returns false for a null argument.
    /// </summary>
    public bool Equals(FastCommand other) {
      return other != null && CommandName.Equals(other.CommandName);
    }

    public override bool Equals(object obj) {
      return Equals(obj as FastCommand);
    }

    public override string ToString() {
      return CommandName;
    }
  }
}
