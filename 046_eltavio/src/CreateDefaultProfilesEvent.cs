/*
 * Keeps one boxed eventID; the static constructor lists "eventID" as the only entry of properties,
 * so reflective logging through TALogObject.ToTALog yields that one field.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class CreateDefaultProfilesEvent { 
 public System.ValueType eventID { get { return _eventID; } set { _eventID = value; } } 
 
 private   System.ValueType _eventID;
 static public string[] properties;
  public CreateDefaultProfilesEvent (  System.ValueType __eventID ) {
     _eventID = __eventID; 
   }  
static CreateDefaultProfilesEvent() { properties = new string[1 ]; { string tmp = "eventID";  properties[ 0]  = tmp; }  

} 

} 
} 
