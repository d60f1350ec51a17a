/*
 * Carries boxed cmdID, processID and count values plus the strings sourceID, FSOMsgType and msg.
 * Its static properties array lets TALogObject.ToTALog log them by reflection as six
 * semicolon-separated fields.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class ProcessFSOAlert { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 public System.ValueType processID { get { return _processID; } set { _processID = value; } } 
 public string sourceID { get { return _sourceID; } set { _sourceID = value; } } 
 public string FSOMsgType { get { return _FSOMsgType; } set { _FSOMsgType = value; } } 
 public System.ValueType count { get { return _count; } set { _count = value; } } 
 public string msg { get { return _msg; } set { _msg = value; } } 
 
 private   System.ValueType _cmdID;
 private   System.ValueType _processID;
 private   string _sourceID;
 private   string _FSOMsgType;
 private   System.ValueType _count;
 private   string _msg;
 static public string[] properties;
  public ProcessFSOAlert (  System.ValueType __cmdID ,   System.ValueType __processID ,   string __sourceID ,   string __FSOMsgType ,   System.ValueType __count ,   string __msg ) {
     _cmdID = __cmdID; 
     _processID = __processID; 
     _sourceID = __sourceID; 
     _FSOMsgType = __FSOMsgType; 
     _count = __count; 
     _msg = __msg; 
   }  
/// <summary>
/// The six names run in constructor order. Each string field that is null or empty is skipped after
/// its separator, so with an empty msg the line ends in a bare semicolon.
/// </summary>
static ProcessFSOAlert() { properties = new string[6 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; } { string tmp = "processID";  properties[ 1]  = tmp; } { string tmp = "sourceID";  properties[ 2]  = tmp; } { string tmp = "FSOMsgType";  properties[ 3]  = tmp; } { string tmp = "count";  properties[ 4]  = tmp; } { string tmp = "msg";  properties[ 5]  = tmp; }  

} 

} 
} 
