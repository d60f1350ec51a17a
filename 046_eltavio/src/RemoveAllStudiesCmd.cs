/*
 * Keeps one boxed cmdID; the static constructor lists that name as the sole entry of properties,
 * so TALogObject.ToTALog logs only this value.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class RemoveAllStudiesCmd { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public RemoveAllStudiesCmd (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static RemoveAllStudiesCmd() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
