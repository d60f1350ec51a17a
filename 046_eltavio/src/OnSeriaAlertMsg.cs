/*
 * Holds one boxed eventID; properties lists that name alone, so TALogObject.ToTALog reads it by
 * reflection and writes a single field with no separator.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class OnSeriaAlertMsg { 
 public System.ValueType eventID { get { return _eventID; } set { _eventID = value; } } 
 
 private   System.ValueType _eventID;
 static public string[] properties;
  public OnSeriaAlertMsg (  System.ValueType __eventID ) {
     _eventID = __eventID; 
   }  
static OnSeriaAlertMsg() { properties = new string[1 ]; { string tmp = "eventID";  properties[ 0]  = tmp; }  

} 

} 
} 
