/*
 * Pairs a boxed cmdID with a boxed result. The static constructor lists both names, so
 * TALogObject.ToTALog writes them in that order, joined by one semicolon.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class ProcessFSOAlertResult { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 public System.ValueType result { get { return _result; } set { _result = value; } } 
 
 private   System.ValueType _cmdID;
 private   System.ValueType _result;
 static public string[] properties;
  public ProcessFSOAlertResult (  System.ValueType __cmdID ,   System.ValueType __result ) {
     _cmdID = __cmdID; 
     _result = __result; 
   }  
static ProcessFSOAlertResult() { properties = new string[2 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; } { string tmp = "result";  properties[ 1]  = tmp; }  

} 

} 
} 
