/*
 * Holds a boxed cmdID, an EPopupWindowIcon iconType, boxed enabledVisual and timeOut values, and a
 * message string. The static properties array lists all five for reflective logging by
 * TALogObject.ToTALog.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class ProcessVisualAlert { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 /// <summary>
 /// Its property type is an enum, not String, so ToTALog never skips it and always passes it to
 /// ToTALogString.
 /// </summary>
 public CSGeneratorEnums.EPopupWindowIcon iconType { get { return (CSGeneratorEnums.EPopupWindowIcon) _iconType; } set { _iconType = value; } } 
 public System.ValueType enabledVisual { get { return _enabledVisual; } set { _enabledVisual = value; } } 
 public System.ValueType timeOut { get { return _timeOut; } set { _timeOut = value; } } 
 public string message { get { return _message; } set { _message = value; } } 
 
 private   System.ValueType _cmdID;
 private  CSGeneratorEnums.EPopupWindowIcon _iconType;
 private   System.ValueType _enabledVisual;
 private   System.ValueType _timeOut;
 private   string _message;
 static public string[] properties;
  public ProcessVisualAlert (  System.ValueType __cmdID ,  CSGeneratorEnums.EPopupWindowIcon __iconType ,   System.ValueType __enabledVisual ,   System.ValueType __timeOut ,   string __message ) {
     _cmdID = __cmdID; 
     _iconType = __iconType; 
     _enabledVisual = __enabledVisual; 
     _timeOut = __timeOut; 
     _message = __message; 
   }  
/// <summary>
/// Field order in the log is cmdID;iconType;enabledVisual;timeOut;message. An empty or null message
/// is skipped, leaving the line ending in a semicolon.
/// </summary>
static ProcessVisualAlert() { properties = new string[5 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; } { string tmp = "iconType";  properties[ 1]  = tmp; } { string tmp = "enabledVisual";  properties[ 2]  = tmp; } { string tmp = "timeOut";  properties[ 3]  = tmp; } { string tmp = "message";  properties[ 4]  = tmp; }  

} 

} 
} 
