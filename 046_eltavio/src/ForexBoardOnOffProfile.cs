/*
 * A single boxed cmdID record; properties, filled once before first use, names only cmdID, so its
 * trading-activity log line is that value alone.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class ForexBoardOnOffProfile { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public ForexBoardOnOffProfile (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static ForexBoardOnOffProfile() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
