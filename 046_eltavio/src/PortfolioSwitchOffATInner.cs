/*
 * Keeps a single boxed eventID. Its properties array names only that field, so the reflective
 * formatter in TALogObject.ToTALog emits one value without separators.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class PortfolioSwitchOffATInner { 
 public System.ValueType eventID { get { return _eventID; } set { _eventID = value; } } 
 
 private   System.ValueType _eventID;
 static public string[] properties;
  public PortfolioSwitchOffATInner (  System.ValueType __eventID ) {
     _eventID = __eventID; 
   }  
static PortfolioSwitchOffATInner() { properties = new string[1 ]; { string tmp = "eventID";  properties[ 0]  = tmp; }  

} 

} 
} 
