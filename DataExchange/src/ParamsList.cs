using System;
using System.Collections.Generic;

namespace Quaretix.InShop.DataExchange
{
   public class CommandlineArgumentValueException : Exception
   {
      public readonly string ParamName;
      public readonly string ParamValue;

      public CommandlineArgumentValueException(string ParamName, string ParamValue)
      {
         this.ParamName = ParamName;
         this.ParamValue = ParamValue;
      }
   }

   public class ParamsList :Dictionary<string,string>
   {
      /// <summary>
      /// Adds one item to the list, determining its type first
      /// </summary>
      /// <param name="Param">Param as it is for binding. /url=\"....\" /user=... etc</param>
      protected void AddParam(string Param)
      {
         if (!string.IsNullOrEmpty(Param))
         {
            string _key; string _value;
            // The split is at the first '=', so later '=' characters stay in the value. For
            // example, a=b=c gives key "a" and value "b=c".
            int _index = Param.IndexOf('=');
            if (_index >= 0)
            {
               //The parameter is in form XXXX=YYYY
               _key = Param.Substring(0, _index);
               _value = Param.Substring(_index + 1, Param.Length - _index - 1).Trim();
               if (_value.StartsWith("\"") && _value.EndsWith("\"") && _value.Length >= 2)
                  _value = _value.Substring(1, _value.Length - 2);
               if (_key.StartsWith("\"") && _key.EndsWith("\"") && _key.Length >= 2)
                  _key = _key.Substring(1, _key.Length - 2);
               // This handles a quote that spans the whole key=value pair. For example, "a=b"
               // gives key a and value b.
               if (_key.StartsWith("\"") && _value.EndsWith("\"") && _key.Length >= 1 && _key.Length >= 1)
               {
                  _key = _key.Substring(1, _key.Length - 1);
                  _value = _value.Substring(0, _value.Length - 1);
               }
            }
            else
            {
               //The parameter is in form of a simple flag XXXX
               //We will stay tolerant to those
               _key = Param;
               _value = "";
               if (_key.StartsWith("\"") && _key.EndsWith("\"") && _key.Length >= 2)
                  _key = _key.Substring(1, _key.Length - 2);
            }
            //If we don't have Key defined don't
            //create any param. It will not be utilized anyway.
            if (!string.IsNullOrEmpty(_key))
            {
               // Duplicate keys are case-sensitive, and the first one wins. Later duplicates are
               // ignored and ParamAdded is not called for them.
               if (!this.ContainsKey(_key))
               {
                  this.Add(_key, _value);
                  this.ParamAdded(_key, _value);
               }
            }
         }
      }

      protected virtual void ParamAdded(string Key, string Value)
      {
      }

   }
}
