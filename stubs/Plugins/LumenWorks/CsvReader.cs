// Small working replacement for LumenWorks.Framework.IO.Csv.CsvReader: comma-separated records after a header row, double-quoted fields ("" escapes, line breaks inside quotes), fields by header name, nothing trimmed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
    public class CsvReader : IDisposable
    {
        private readonly TextReader m_reader;
        private readonly string[] m_headers;
        private readonly Dictionary<string, int> m_fieldIndex = new Dictionary<string, int>();
        private string[] m_pending;
        private string[] m_record;

        /// <summary>The first record gives the headers (or, without headers, only the field count).</summary>
        public CsvReader(TextReader reader, bool hasHeaders)
        {
            m_reader = reader;
            string[] first = ReadRecord();
            FieldCount = first == null ? 0 : first.Length;
            m_headers = hasHeaders && first != null ? first : new string[0];
            m_pending = hasHeaders ? null : first;
            for (int i = 0; i < m_headers.Length; i++)
            {
                m_fieldIndex.TryAdd(m_headers[i], i);
            }
        }

        public int FieldCount { get; private set; }

        public string[] GetFieldHeaders()
        {
            return (string[])m_headers.Clone();
        }

        public bool ReadNextRecord()
        {
            m_record = m_pending ?? ReadRecord();
            m_pending = null;
            return m_record != null;
        }

        public string this[string field]
        {
            get
            {
                int index;
                if (field == null || !m_fieldIndex.TryGetValue(field, out index))
                {
                    throw new ArgumentException("'" + field + "' field header not found.", "field");
                }
                if (m_record == null || index >= m_record.Length)
                {
                    // A record that is too short shows up only when it is read here. LumenWorks,
                    // by default, raises a parse error while reading a record with missing fields.
                    throw new InvalidOperationException("The current record has no field '" + field + "'.");
                }
                return m_record[index];
            }
        }

        public void Dispose()
        {
            m_reader.Dispose();
        }

        /// <summary>The next record, or null at the end; blank lines are skipped.</summary>
        private string[] ReadRecord()
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            bool any = false;
            int c;
            // Lines that start with # are read as data, and unquoted values keep their spaces. By
            // default, LumenWorks skips such comment lines and trims unquoted values.
            while ((c = m_reader.Read()) != -1)
            {
                if (quoted)
                {
                    if (c != '"')
                    {
                        field.Append((char)c);
                    }
                    else if (m_reader.Peek() == '"')
                    {
                        field.Append((char)m_reader.Read());
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else if (c == '"')
                {
                    quoted = any = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    any = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && m_reader.Peek() == '\n')
                    {
                        m_reader.Read();
                    }
                    if (any || field.Length > 0)
                    {
                        break;
                    }
                }
                else
                {
                    field.Append((char)c);
                }
            }
            if (c == -1 && !any && field.Length == 0)
            {
                return null;
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}
