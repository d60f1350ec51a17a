/*
 * Wraps a boxed cmdID for logging; properties holds only "cmdID", so TALogObject.ToTALog emits one
 * field and no separators.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class DoLookupDlg { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public DoLookupDlg (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static DoLookupDlg() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
