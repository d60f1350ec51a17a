/*
 * Turns an object into a semicolon-separated trading-activity log string. Objects implementing
 * ITALogObject format themselves. Any other object is read by reflection, in the order given by
 * its public static string[] properties field, as the eltavio record classes provide. TALogObject
 * wraps such an object so it can stand where an ITALogObject is expected.
 */
using System;

namespace BugSlayerClientNET
{
  public partial class TALogObject : ITALogObject
  {
    ////////////////////////////////////////////////////////////////
    static public string ToTALog(object _struct)
    {
      if (_struct is ITALogObject)
        return ( (ITALogObject) _struct ).ToTALog();

      System.Type type = _struct.GetType();

      System.Reflection.FieldInfo fInfo = type.GetField("properties");
      string[] properties = (string[]) fInfo.GetValue( null );
      string str = "";

      bool first = true;

      for ( int i = 0; i < properties.Length; ++i )
      {
        String name = properties[i];

        if ( !first )
        {
          str += ";";
        }


        System.Reflection.PropertyInfo pInfo = type.GetProperty( name );
        first = false;

        if ( pInfo != null )
        {
          if ( pInfo.PropertyType.Name == "String" )
          {
            String _res = pInfo.GetValue( _struct, null ) as String;
            // The separator is already written, so a skipped empty string in the middle leaves two
            // adjacent semicolons and later fields keep their positions.
            if ( _res == null || _res.Length == 0 )
              continue;
          }

          str += ToTALogString( pInfo.GetValue( _struct, null ) );
        }
      }


      return str;
    }

    public TALogObject(object _tal_struct)
    {
      m_object = _tal_struct;
    }

    virtual public string ToTALog()
    {
      object obj = m_object;
      // A wrapped null logs as an empty string.
      if ( null == obj )
        return "";

      return ToTALog(obj);
    }

    object m_object;
  }
}
