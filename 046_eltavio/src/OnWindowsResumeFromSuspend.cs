/*
 * Carries one boxed eventID, settable after construction; the static constructor registers
 * "eventID" as the only name in properties for reflective logging by TALogObject.ToTALog.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class OnWindowsResumeFromSuspend { 
 public System.ValueType eventID { get { return _eventID; } set { _eventID = value; } } 
 
 private   System.ValueType _eventID;
 static public string[] properties;
  public OnWindowsResumeFromSuspend (  System.ValueType __eventID ) {
     _eventID = __eventID; 
   }  
static OnWindowsResumeFromSuspend() { properties = new string[1 ]; { string tmp = "eventID";  properties[ 0]  = tmp; }  

} 

} 
} 
