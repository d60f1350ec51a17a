/*
 * Holds one boxed cmdID; properties, filled by the static constructor, names it alone, so
 * TALogObject.ToTALog logs one field.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class ProcessAlert { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public ProcessAlert (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static ProcessAlert() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
