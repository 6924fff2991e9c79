/*
 * Builds a new public class at run time with one string property per field of a registered field
 * list. GetTypeByFieldList creates a fresh dynamic assembly and module named after the list, calls
 * DefineProperty for each field name from FieldFactory.GetFieldList, and then finalizes the type.
 * CreateInstanceFromTyp makes an object of that type with its parameterless default constructor.
 * Every property must be defined before GetDynamicType, because the builder takes no new members
 * once CreateType has run.
 */
#region

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Core.Fields;

#endregion

namespace Core.IO
{
  public class DynamicAssembly
  {
    private readonly AppDomain        _domain;
    private readonly AssemblyName     _assemblyName;
    private readonly AssemblyBuilder  _assemblyBuilder;
    private readonly ModuleBuilder    _moduleBuilder;
    private readonly TypeBuilder      _typeBuilder;

    public DynamicAssembly( string name )
    {
      _domain = Thread.GetDomain();
      _assemblyName = new AssemblyName();
      // For name "Kontakt" the assembly is "DynamicAssemblyKontakt", its module file is
      // "DynamicAssemblyKontakt.dll" and the type is "DynamicTypeKontakt".
      _assemblyName.Name = "DynamicAssembly" + name;
      _assemblyBuilder = _domain.DefineDynamicAssembly( _assemblyName, AssemblyBuilderAccess.RunAndSave );
      _moduleBuilder = _assemblyBuilder.DefineDynamicModule( _assemblyName.Name, _assemblyName.Name + ".dll" );
      _typeBuilder = _moduleBuilder.DefineType( "DynamicType" + name, TypeAttributes.Public );
    }

    public Type GetDynamicType()
    {
      Type typ = _typeBuilder.CreateType();
      return typ;
    }

    public void DefineProperty( string name )
    {
      // Emits a private string backing field "_name" plus get_/set_ methods that load or store it,
      // so each property is a plain string holder that starts as null, whatever the field's
      // control type.
      FieldBuilder   member      = _typeBuilder.DefineField("_" + name, typeof(string), FieldAttributes.Private);
      PropertyBuilder prop       = _typeBuilder.DefineProperty( name, PropertyAttributes.HasDefault, typeof(string), null );
      MethodAttributes getset    = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;

      MethodBuilder    getter    = _typeBuilder.DefineMethod("get_" + name, getset, typeof(string), Type.EmptyTypes);
      ILGenerator      getIL     = getter.GetILGenerator();
      getIL.Emit(OpCodes.Ldarg_0);
      getIL.Emit(OpCodes.Ldfld, member);
      getIL.Emit(OpCodes.Ret);

      MethodBuilder    setter    = _typeBuilder.DefineMethod("set_" + name, getset, null, new[] { typeof(string) });
      ILGenerator      setIL     = setter.GetILGenerator();
      setIL.Emit(OpCodes.Ldarg_0);
      setIL.Emit(OpCodes.Ldarg_1);
      setIL.Emit(OpCodes.Stfld, member);
      setIL.Emit(OpCodes.Ret);

      prop.SetGetMethod( getter );
      prop.SetSetMethod( setter );
    }

    public static Type GetTypeByFieldList( FieldFactory.FieldList list )
    {
      // Each call builds a new assembly, so repeated calls for the same list return distinct Type
      // objects.
      DynamicAssembly dynamicAssembly = new DynamicAssembly( list.ToString() );

      List<IDataField> fieldlist = FieldFactory.GetFieldList(list);
      foreach ( IDataField field in fieldlist )
      {
        dynamicAssembly.DefineProperty( field.Fieldname );
      }

      return dynamicAssembly.GetDynamicType();
    }

    public static object CreateInstanceFromFieldList( FieldFactory.FieldList list )
    {
      return CreateInstanceFromTyp( GetTypeByFieldList( list ) );
    }

    public static object CreateInstanceFromTyp( Type typ )
    {
      return Activator.CreateInstance( typ );
    }
  }
}
