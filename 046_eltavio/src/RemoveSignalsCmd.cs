/*
 * Single boxed cmdID record whose one-element properties array, filled before first use, makes
 * TALogObject.ToTALog write exactly one field.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class RemoveSignalsCmd { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public RemoveSignalsCmd (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static RemoveSignalsCmd() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
