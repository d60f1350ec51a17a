/*
 * Stores a single boxed cmdID; the one-element properties array set by the static constructor
 * drives TALogObject.ToTALog to log just this value.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class OnShowManageProfilesDlg { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public OnShowManageProfilesDlg (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static OnShowManageProfilesDlg() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
