/*
 * Holds one boxed value in cmdID; the static constructor fills the static properties array with
 * that single name, which TALogObject.ToTALog reads by reflection to log the record.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class ApplyInputsFromOptimizationReport { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public ApplyInputsFromOptimizationReport (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static ApplyInputsFromOptimizationReport() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
