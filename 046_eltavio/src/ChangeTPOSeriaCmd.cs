/*
 * Record with a single boxed cmdID; its properties array, built once by the static constructor,
 * tells TALogObject.ToTALog to log just that value.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class ChangeTPOSeriaCmd { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public ChangeTPOSeriaCmd (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static ChangeTPOSeriaCmd() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
