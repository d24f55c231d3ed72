/*
 * Stores and reads string, bool and int settings under one HKEY_CURRENT_USER subkey given at
 * construction. Every method opens that subkey with CreateSubKey, so the first read or write
 * creates it if it is absent. The read methods catch every exception and fall back to "", false or
 * 0, while WriteBool and WriteDWord pass exceptions on to the caller.
 */
using System;
using Microsoft.Win32;

namespace  PlayerCommonLibs
  {
  public class RegistryAccess
    {
    /// <summary>
    /// Path relative to HKEY_CURRENT_USER; each call opens it again and nothing is cached between
    /// calls.
    /// </summary>
    string _mainPath;

    public RegistryAccess (string mainPath)
      {
      _mainPath = mainPath;
      }
    public string ReadString (string key)
      {
      String sRes = "";
      try
        {
        RegistryKey rkRestore = Registry.CurrentUser.CreateSubKey (_mainPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
        // A value that is not a string makes the cast throw before sRes is assigned, so the catch
        // leaves the result as "".
        sRes =  (String) rkRestore.GetValue (key);
        if (sRes == null)
          return "";
        }
        catch (Exception) { } 
      return sRes;
      }
    public void WriteString (string key, string value)
      {
      try
        {

        RegistryKey rkRestore = Registry.CurrentUser.CreateSubKey (_mainPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
        rkRestore.SetValue (key, value);
        }
      catch (Exception) { } 
      }
    public Boolean ReadBool (string key)
      {
      Boolean bRes = false;

      try
        {
        RegistryKey rkRestore = Registry.CurrentUser.CreateSubKey (_mainPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
        object objRestore = rkRestore.GetValue (key);
        if (objRestore != null)
          bRes = Convert.ToBoolean (objRestore);
        }
        catch (Exception) { } 
      return bRes;
      }
    public Boolean ReadBool (string key, Boolean bInitialValue)
      {
      Boolean bRes = false;

      try
        {
        RegistryKey rkRestore = Registry.CurrentUser.CreateSubKey (_mainPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
        // bInitialValue is returned only when the value is missing; if opening or converting
        // throws, the result is false instead.
        object objRestore = rkRestore.GetValue (key, bInitialValue);
        if (objRestore != null)
          bRes = Convert.ToBoolean (objRestore);
        }
      catch (Exception) { } 
      return bRes;
      }
    public void WriteBool (string key, Boolean value)
      {
      RegistryKey rkRestore = Registry.CurrentUser.CreateSubKey (_mainPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
      // SetValue stores a bool as the string "True" or "False", which Convert.ToBoolean in
      // ReadBool parses back.
      rkRestore.SetValue (key, value);

      }
    public int ReadDWord (string key)
      {
      int nRes = 0;

      try
        {
        RegistryKey rkRestore = Registry.CurrentUser.CreateSubKey (_mainPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
        // Convert.ToInt32 also accepts numeric text, so "42" gives 42, while text that does not
        // parse throws and yields 0.
        object objRestore = rkRestore.GetValue (key);
        if (objRestore != null)
          nRes = Convert.ToInt32 (objRestore);
        }
      catch (Exception) { } 
      return nRes;
      }
    public void WriteDWord (string key, int value)
      {
      RegistryKey rkRestore = Registry.CurrentUser.CreateSubKey (_mainPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
      rkRestore.SetValue (key, value);

      }
    }
  }
