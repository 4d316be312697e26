/*
 * Static helpers that write or read a string value at a backslash-separated path of subkeys below
 * a given root key.
 */
#define TRACE
#define DEBUG
#define _DO_PRIVATE
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CyveRio.Win32
{
    public class RegistryUtil
    {
        private RegistryUtil()
	{
	}

        /// <summary>
        /// NewRegHive holds the root at index 0 and the key for path segment i at index i+1. For
        /// "Software\A\B" it has 4 slots, and the value is written to slot 3. Each missing segment
        /// is created; each existing one is opened writable.
        /// </summary>
        public static void WriteToRegistry(RegistryKey RegHive, string RegPath, string KeyName, string KeyValue)
        {
            RegistryKey[] NewRegHive = new RegistryKey[RegPath.Split(Convert.ToChar(@"\")).Length + 1];
            NewRegHive[0] = RegHive;
            for (int i = 0; i < RegPath.Split(Convert.ToChar(@"\")).Length; i++)
            {
                NewRegHive[i + 1] = NewRegHive[i].OpenSubKey(RegPath.Split(Convert.ToChar(@"\"))[i], true);
                if (NewRegHive[i + 1] == null)
                {
                    NewRegHive[i + 1] = NewRegHive[i].CreateSubKey(RegPath.Split(Convert.ToChar(@"\"))[i]);
                }
            }

            // Null-key and access failures from SetValue are rethrown as a plain Exception that
            // carries only a short message.
            try
            {
                NewRegHive[RegPath.Split(Convert.ToChar(@"\")).Length].SetValue(KeyName, KeyValue);
            }
            catch (NullReferenceException)
            {
                throw new Exception("Null Reference");
            }
            catch (UnauthorizedAccessException)
            {
                throw new Exception("Unauthorized Access");
            }
        }

        /// <summary>
        /// Opens each segment read-only, and the first missing one returns DefaultValue. GetValue
        /// on the last key also falls back to DefaultValue when KeyName is absent.
        /// </summary>
        public static string ReadFromRegistry(RegistryKey RegHive, string RegPath, string KeyName, string DefaultValue)
        {
            RegistryKey[] NewRegHive = new RegistryKey[RegPath.Split(Convert.ToChar(@"\")).Length + 1];
            string str = "";
            NewRegHive[0] = RegHive;
            for (int i = 0; i < RegPath.Split(Convert.ToChar(@"\")).Length; i++)
            {
                NewRegHive[i + 1] = NewRegHive[i].OpenSubKey(RegPath.Split(Convert.ToChar(@"\"))[i]);
                if (NewRegHive[i + 1] == null)
                    return DefaultValue;
                if (i == RegPath.Split(Convert.ToChar(@"\")).Length - 1 )
                    str = (string)NewRegHive[i + 1].GetValue(KeyName, DefaultValue); 
             }

            return str;
        }
    }
}
