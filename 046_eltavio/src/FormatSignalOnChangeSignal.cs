/*
 * Holds one boxed cmdID and exposes its name through the static properties array, which
 * TALogObject.ToTALog reads to format the record as one field.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class FormatSignalOnChangeSignal { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public FormatSignalOnChangeSignal (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static FormatSignalOnChangeSignal() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
