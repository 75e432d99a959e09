// Stands in for Unity's UnityEngine.WWWForm: fields sent as application/x-www-form-urlencoded, in order.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unity's WWWForm also takes binary data and then sends multipart; here only text fields
    /// exist.
    /// </summary>
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Escape(f.Key)).Append('=').Append(Escape(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }

        static string Escape(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
    }
}
