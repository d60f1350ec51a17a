/*
 * Keeps a boxed cmdID; the static constructor lists it as the sole entry of properties, so
 * reflective logging via TALogObject.ToTALog writes only that value.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class InitializePortfolioAT { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public InitializePortfolioAT (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static InitializePortfolioAT() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
