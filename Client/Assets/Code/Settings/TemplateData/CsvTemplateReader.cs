/*
 * Loads a CSV text asset from Resources and hands a CsvReader to OnCsvRead, which subclasses
 * override to read records. The ".csv" extension is stripped because Resources paths omit it, and
 * the reader is disposed once OnCsvRead returns.
 */
using UnityEngine;
using System.IO;
using LumenWorks.Framework.IO.Csv;

namespace Assets.Code.Settings.TemplateData
{
    public class CsvTemplateReader
    {
        public void ReadCsv(string filePath, bool hasHeader)
        {
            Logger.Log(filePath);

            var bytes = Resources.Load<TextAsset>(filePath.Replace(".csv", string.Empty)).bytes;
            var stream = new MemoryStream(bytes);
            var textReader = new StreamReader(stream);

            using (CsvReader reader = new CsvReader(textReader, hasHeader))
            {
                OnCsvRead(reader);
            }
        }

        protected virtual void OnCsvRead(CsvReader reader)
        {
        }

    }
}
