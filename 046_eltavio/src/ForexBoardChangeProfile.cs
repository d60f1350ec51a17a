/*
 * Stores one boxed cmdID. The static constructor puts that name alone in properties, which
 * TALogObject.ToTALog looks up by reflection to build the log text.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class ForexBoardChangeProfile { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public ForexBoardChangeProfile (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static ForexBoardChangeProfile() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
