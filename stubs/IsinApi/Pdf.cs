// Part of the health-registry stand-in: the PDF documents the registry hands out (vaccination
// certificate, vaccination card, COVID test request), written as a plain one-page PDF listing the
// records they certify.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace IsinApi
{
    public static class Pdf
    {
        public static byte[] Document(string title, IList<JObject> records)
        {
            var lines = new List<string> { title };
            foreach (var record in records)
                lines.Add(string.Join(", ", record.Properties().Where(p => !p.Name.StartsWith("_") && p.Value.Type != JTokenType.Object && p.Value.Type != JTokenType.Array)
                    .Select(p => $"{p.Name}: {p.Value}")));
            var text = new StringBuilder("BT /F1 10 Tf 40 800 Td 14 TL\n");
            foreach (var line in lines)
                text.Append('(').Append(Escape(line)).Append(") Tj T*\n");
            text.Append("ET");

            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                $"<< /Length {Latin1(text.ToString()).Length} >>\nstream\n{text}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            using (var pdf = new MemoryStream())
            {
                void write(string s) { var b = Latin1(s); pdf.Write(b, 0, b.Length); }
                write("%PDF-1.4\n");
                var offsets = new List<long>();
                for (int i = 0; i < objects.Length; i++)
                {
                    offsets.Add(pdf.Position);
                    write($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
                }
                var xref = pdf.Position;
                write($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
                foreach (var offset in offsets) write($"{offset:D10} 00000 n \n");
                write($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
                return pdf.ToArray();
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");

        static byte[] Latin1(string s) => Encoding.GetEncoding(1252).GetBytes(s);
    }
}
