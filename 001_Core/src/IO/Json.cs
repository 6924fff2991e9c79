/*
 * Serializes objects to JSON text and back with Newtonsoft.Json, turning any serialization failure
 * into an empty string.
 */
#region

using System;
using Newtonsoft.Json;

#endregion

namespace Core.IO
{
  public static class Json
  {
    public static string Encode( object data )
    {
      try
      {
        return JsonConvert.SerializeObject(data);
      }
      catch
      {
        // A failed serialization yields "" and never an exception.
        return "";
      }
    }

    public static object Decode( string str, Type typ )
    {
      return JsonConvert.DeserializeObject( str, typ );
    }

    public static object Decode( string str )
    {
      return JsonConvert.DeserializeObject( str );
    }
  }
}
