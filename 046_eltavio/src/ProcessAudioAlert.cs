/*
 * Bundles a boxed cmdID, boxed PlaySoundFlags, a sound_file string and a boxed result for the
 * trading-activity log. The constructor takes them in the same order that properties lists them.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text; using BugSlayerClientNET; using System.Diagnostics; namespace eltavio { 
public class ProcessAudioAlert { 
 public System.ValueType cmdID { get { return _cmdID; } set { _cmdID = value; } } 
 public System.ValueType PlaySoundFlags { get { return _PlaySoundFlags; } set { _PlaySoundFlags = value; } } 
 public string sound_file { get { return _sound_file; } set { _sound_file = value; } } 
 public System.ValueType result { get { return _result; } set { _result = value; } } 
 
 private   System.ValueType _cmdID;
 private   System.ValueType _PlaySoundFlags;
 private   string _sound_file;
 private   System.ValueType _result;
 static public string[] properties;
  public ProcessAudioAlert (  System.ValueType __cmdID ,   System.ValueType __PlaySoundFlags ,   string __sound_file ,   System.ValueType __result ) {
     _cmdID = __cmdID; 
     _PlaySoundFlags = __PlaySoundFlags; 
     _sound_file = __sound_file; 
     _result = __result; 
   }  
/// <summary>
/// This order fixes the field order of TALogObject.ToTALog: cmdID;PlaySoundFlags;sound_file;result.
/// A null or empty sound_file is skipped after its separator is written, leaving two adjacent
/// semicolons.
/// </summary>
static ProcessAudioAlert() { properties = new string[4 ]; { string tmp = "cmdID";  properties[ 0]  = tmp; } { string tmp = "PlaySoundFlags";  properties[ 1]  = tmp; } { string tmp = "sound_file";  properties[ 2]  = tmp; } { string tmp = "result";  properties[ 3]  = tmp; }  

} 

} 
} 
