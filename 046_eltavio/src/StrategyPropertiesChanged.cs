/*
 * Holds one boxed eventID; the static constructor puts "eventID" alone into properties, which
 * TALogObject.ToTALog reads by reflection to log this single value.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class StrategyPropertiesChanged { 
 public System.ValueType eventID { get { return _eventID; } set { _eventID = value; } } 
 
 private   System.ValueType _eventID;
 static public string[] properties;
  public StrategyPropertiesChanged (  System.ValueType __eventID ) {
     _eventID = __eventID; 
   }  
static StrategyPropertiesChanged() { properties = new string[1 ]; { string tmp = "eventID";  properties[ 0]  = tmp; }  

} 

} 
} 
