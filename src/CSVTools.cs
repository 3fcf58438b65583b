using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class CSVTools
{
    /// <summary>
    /// Reads a CSV text asset from Resources: the first line names T's fields, each further line
    /// is one T. The last column takes the rest of the line, so it may hold commas.
    /// </summary>
    public static IList<T> LoadAndAnalyse<T>(string _path) where T : new()
    {
        string[] _lines = Resources.Load<TextAsset>(_path).text.Replace("\r", string.Empty).Split('\n');
        string[] _names = _lines[0].Split(',');
        FieldInfo[] _fields = new FieldInfo[_names.Length];
        for (int i = 0; i < _names.Length; i++)
            _fields[i] = typeof(T).GetField(_names[i].Trim());

        List<T> _list = new List<T>();
        for (int l = 1; l < _lines.Length; l++)
        {
            if (_lines[l].Trim().Length == 0)
                continue;
            string[] _values = _lines[l].Split(new[] { ',' }, _names.Length);
            T _item = new T();
            for (int i = 0; i < _values.Length; i++)
                _fields[i].SetValue(_item, Convert.ChangeType(_values[i].Trim(), _fields[i].FieldType, CultureInfo.InvariantCulture));
            _list.Add(_item);
        }
        return _list;
    }
}
