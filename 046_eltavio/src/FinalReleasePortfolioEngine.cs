/*
 * Carries a single boxed cmdID, settable after construction; the static properties list names it
 * alone, so the reflective logger in TALogObject writes one value.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class FinalReleasePortfolioEngine { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 
 private   System.ValueType _cmdID;
 static public string[] properties;
  public FinalReleasePortfolioEngine (  System.ValueType __cmdID ) {
     _cmdID = __cmdID; 
   }  
static FinalReleasePortfolioEngine() { properties = new string[1 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; }  

} 

} 
} 
